/*
 * Tests the helpers that run an action inside a unit of work, either one that is given or one
 * created on the entry point from a context object. Use maps forms 0 to 7 onto the eight
 * overloads, and the theories cross them with autoCommit and with four failure kinds. Each run
 * must make the unit of work current, run the action and commit only where the case allows. It
 * must then dispose the unit of work once and clear current to null, in that order. The tag and
 * no-rollback mark helpers are tested last.
 */
using Acme.Wattle.Common.Exceptions;
using NSubstitute;
using Xunit;

namespace Acme.Wattle.DomainObjects.Interfaces.Tests
{
    public class UnitOfWorkTests
    {
        readonly IUnitOfWork unitOfWork = Substitute.For<IUnitOfWork>();
        readonly IUnitOfWorkProvider provider = Substitute.For<IUnitOfWorkProvider>();
        readonly IEntryPoint entryPoint = Substitute.For<IEntryPoint>();
        /// <summary>
        /// Any object serves as the context; the entry point creates the unit of work only for this
        /// instance.
        /// </summary>
        readonly object context = new object();

        public UnitOfWorkTests()
        {
            entryPoint.UnitOfWorkProvider.Returns(provider);
            entryPoint.CreateUnitOfWorkAsync(context, Arg.Any<CancellationToken>()).Returns(new ValueTask<IUnitOfWork>(unitOfWork));
            // This link back is the only route the setup gives from a given unit of work to the
            // provider.
            unitOfWork.EntryPoint.Returns(entryPoint);
        }

        public static TheoryData<int, bool> FormsAndAutoCommit()
        {
            var data = new TheoryData<int, bool>();
            // Eight forms times two flags give 16 cases.
            for (var form = 0; form < 8; form++)
                foreach (var autoCommit in new[] { true, false })
                    data.Add(form, autoCommit);
            return data;
        }

        // Forms 0-3 use a given unit of work, 4-7 create it on the entry point; each with or
        // without the unit of work handed to the action, with or without a result.
        async Task<int> Use(int form, bool autoCommit, Func<IUnitOfWork, int> body)
        {
            // Forms 2, 3, 6 and 7 take actions with no result, so the body's value is caught in
            // result; -1 remains only if the action never ran.
            var result = -1;
            switch (form)
            {
                case 0: return await unitOfWork.UsingUnitOfWorkAsync((u, ct) => new ValueTask<int>(body(u)), autoCommit);
                // Actions that receive no unit of work pass the test's own field to the body, so
                // the identity check there holds trivially for those forms.
                case 1: return await unitOfWork.UsingUnitOfWorkAsync(ct => new ValueTask<int>(body(unitOfWork)), autoCommit);
                case 2: await unitOfWork.UsingUnitOfWorkAsync((u, ct) => { result = body(u); return ValueTask.CompletedTask; }, autoCommit); break;
                case 3: await unitOfWork.UsingUnitOfWorkAsync(ct => { result = body(unitOfWork); return ValueTask.CompletedTask; }, autoCommit); break;
                case 4: return await entryPoint.CreateAndUsingUnitOfWorkAsync((u, ct) => new ValueTask<int>(body(u)), context, autoCommit);
                case 5: return await entryPoint.CreateAndUsingUnitOfWorkAsync(ct => new ValueTask<int>(body(unitOfWork)), context, autoCommit);
                case 6: await entryPoint.CreateAndUsingUnitOfWorkAsync((u, ct) => { result = body(u); return ValueTask.CompletedTask; }, context, autoCommit); break;
                default: await entryPoint.CreateAndUsingUnitOfWorkAsync(ct => { result = body(unitOfWork); return ValueTask.CompletedTask; }, context, autoCommit); break;
            }
            return result;
        }

        void AssertDisposedThenCleared(int commits)
        {
            unitOfWork.Received(commits).CommitAsync(Arg.Any<CancellationToken>());
            unitOfWork.Received(1).DisposeAsync();
            // InOrder orders only these three calls against each other: made current, then
            // disposed, then cleared to null.
            Received.InOrder(() =>
            {
                provider.SetCurrentUnitOfWork(unitOfWork);
                unitOfWork.DisposeAsync();
                provider.SetCurrentUnitOfWork(null);
            });
        }

        [Theory, MemberData(nameof(FormsAndAutoCommit))]
        public async Task Using_a_unit_of_work_makes_it_current_runs_the_action_commits_only_with_autoCommit_and_disposes_it(int form, bool autoCommit)
        {
            var result = await Use(form, autoCommit, handed =>
            {
                Assert.Same(unitOfWork, handed);
                // Checked inside the action: by the time it runs, the unit of work is current but
                // neither committed nor disposed.
                provider.Received(1).SetCurrentUnitOfWork(unitOfWork);
                unitOfWork.DidNotReceive().CommitAsync(Arg.Any<CancellationToken>());
                unitOfWork.DidNotReceive().DisposeAsync();
                return 42;
            });

            Assert.Equal(42, result);
            // With autoCommit exactly one commit is expected, and it must come before disposal.
            AssertDisposedThenCleared(autoCommit ? 1 : 0);
            if (autoCommit)
                Received.InOrder(() => { unitOfWork.CommitAsync(Arg.Any<CancellationToken>()); unitOfWork.DisposeAsync(); });
        }

        public static TheoryData<int, string> FormsAndFailures()
        {
            var data = new TheoryData<int, string>();
            // Eight forms times four failure kinds give 32 cases.
            for (var form = 0; form < 8; form++)
                foreach (var failure in new[] { "no rollback", "no rollback, no autoCommit", "workflow", "other" })
                    data.Add(form, failure);
            return data;
        }

        [Theory, MemberData(nameof(FormsAndFailures))]
        public async Task A_failing_action_is_rethrown_and_committed_only_when_marked_no_rollback_with_autoCommit(int form, string failure)
        {
            Exception thrown = failure == "other" ? new InvalidOperationException() : new WorkflowException("stop");

            // autoCommit is false only for "no rollback, no autoCommit"; the other three kinds run
            // with it true.
            var caught = await Assert.ThrowsAnyAsync<Exception>(() => Use(form, failure != "no rollback, no autoCommit", _ =>
            {
                // These kinds mark the exception and throw it here; the others reach the next line
                // and throw it unmarked.
                if (failure.StartsWith("no rollback"))
                    ((WorkflowException)thrown).ThrowWorkflowExceptionWithNoRollbackUnitOfWork();
                throw thrown;
            }));

            Assert.Same(thrown, caught);
            // Only a marked exception with autoCommit is committed. An unmarked WorkflowException
            // or any other exception is not committed, yet every case is still disposed, cleared
            // and rethrown as the same instance.
            AssertDisposedThenCleared(failure == "no rollback" ? 1 : 0);
        }

        [Fact]
        public void A_workflow_exception_marked_no_rollback_is_thrown_and_known_by_the_mark()
        {
            var marked = new WorkflowException("marked");

            // The method group serves as the Action; it must throw the same instance, which then
            // reads as marked.
            Assert.Same(marked, Assert.Throws<WorkflowException>(marked.ThrowWorkflowExceptionWithNoRollbackUnitOfWork));
            Assert.True(marked.HasNoRollbackUnitOfWork());
            Assert.False(new WorkflowException("plain").HasNoRollbackUnitOfWork());
        }

        [Fact]
        public void A_tag_is_stored_once_under_its_id_and_read_back()
        {
            var id = Guid.NewGuid();
            var tag = new object();
            // A real dictionary behind Tags gives AddTag and GetTag shared state to work on.
            unitOfWork.Tags.Returns(new Dictionary<Guid, object>());
            unitOfWork.HasTags.Returns(true);

            Assert.Same(tag, unitOfWork.AddTag(id, tag));
            Assert.Same(tag, unitOfWork.GetTag<object>(id));
            // A second AddTag under the same id throws and leaves the first tag in place.
            Assert.Throws<InternalException>(() => unitOfWork.AddTag(id, new object()));
            Assert.Same(tag, unitOfWork.GetTag<object>(id));
            Assert.Throws<InternalException>(() => unitOfWork.GetTag<object>(Guid.NewGuid()));
        }

        [Fact]
        public void No_tag_is_read_from_a_unit_of_work_that_has_no_tags()
        {
            var id = Guid.NewGuid();
            unitOfWork.Tags.Returns(new Dictionary<Guid, object> { [id] = "stale" });
            // HasTags being false must win: the stale entry in the dictionary may not be read.
            unitOfWork.HasTags.Returns(false);

            Assert.Throws<InternalException>(() => unitOfWork.GetTag<string>(id));
        }
    }
}
