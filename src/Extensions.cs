using Acme.Wattle.Mappers.Interfaces;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using static Acme.Wattle.Common.Exceptions.WattleThrowsHelper;
using Acme.Wattle.Common.Exceptions;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Расширения для поддержки доменных объектов.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// До вызова необходимо инициализировать объект <see cref="IDomainObjectRegister"/>. 
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IDomainObjectRegister register, long identity) where T : IDomainObject
        {
            var result = register.Find(identity);
            // A missing object returns default before the cast is reached.
            if (result is null)
                return default;
            return (T)result;
        }

        /// <summary>
        /// Найти доменный объект по его типу и идентификатору.
        /// Для работы этого метода, требуемый тип доменного объекта надо оформить как 
        /// <see langword="interface"/> с аттрибутом <see cref="DomainObjectInterfaceAttribute"/>.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="registers">Реестр доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IDomainObjectRegisters registers, long identity) where T : IDomainObject
            => registers.FindRegister<T>().Find<T>(identity);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IUnitOfWork unitOfWork, long identity) where T : IDomainObject
            => unitOfWork.Registers.Find<T>(identity);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWorkProvider">Провайдер текущей единицы работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IUnitOfWorkProvider unitOfWorkProvider, long identity) where T : IDomainObject
            => unitOfWorkProvider.Instance.Find<T>(identity);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPointe">Точка входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IEntryPoint entryPointe, long identity) where T : IDomainObject
            => entryPointe.UnitOfWorkProvider.Find<T>(identity);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPointContext">Контекст выполнения точки входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IEntryPointContext entryPointContext, long identity) where T : IDomainObject
            => entryPointContext.EntryPoint.Find<T>(identity);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IDomainObjectRegister register, long identity, bool throwException = false) where T : IDomainObject
        {
            var result = register.Find(identity);
            // The non-short-circuit & evaluates both operands. The message, including the
            // display-name lookup, is built only when the result is null and throwException is
            // true. When throwException is false, a null result goes on to the cast.
            if (result is null & throwException)
                ThrowInternalException($"Не найден доменный объект '{WellknownDomainObjectDisplayNames.GetDisplayName(register.TypeId)}' с идентити '{identity}'.");
            return (T)result;
        }

        /// <summary>
        /// Найти доменный объект по его типу и идентификатору.
        /// Для работы этого метода, требуемый тип доменного объекта надо оформить как 
        /// <see langword="interface"/> с аттрибутом <see cref="DomainObjectInterfaceAttribute"/>.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="registers">Реестр доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IDomainObjectRegisters registers, long identity, bool throwException = false) where T : IDomainObject
            => registers.FindRegister<T>().Find<T>(identity, throwException);
        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IUnitOfWork unitOfWork, long identity, bool throwException = false) where T : IDomainObject
            => unitOfWork.Registers.Find<T>(identity, throwException);
        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWorkProvider">Провайдер текущей единицы работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IUnitOfWorkProvider unitOfWorkProvider, long identity, bool throwException = false) where T : IDomainObject
            => unitOfWorkProvider.Instance.Find<T>(identity, throwException);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPointe">Точка входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IEntryPoint entryPointe, long identity, bool throwException = false) where T : IDomainObject
            => entryPointe.UnitOfWorkProvider.Find<T>(identity, throwException);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPointContext">Контекст выполнения точки входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T Find<T>(this IEntryPointContext entryPointContext, long identity, bool throwException = false) where T : IDomainObject
            => entryPointContext.EntryPoint.Find<T>(identity, throwException);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask<T> FindAsync<T>(this IDomainObjectRegister register, long identity,
                    CancellationToken cancellationToken = default) where T : IDomainObject
        {
            // ConfigureAwait(false) means the continuation does not return to the caller's
            // context.
            var result = await register.FindAsync(identity, cancellationToken).ConfigureAwait(false);
            // A missing object returns default without casting.
            if (result is null)
                return default;
            return (T)result;
        }

        /// <summary>
        /// Найти доменный объект по его типу и идентификатору.
        /// Для работы этого метода, требуемый тип доменного объекта надо оформить как 
        /// <see langword="interface"/> с аттрибутом <see cref="DomainObjectInterfaceAttribute"/>.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="registers">Реестр доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор.</param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IDomainObjectRegisters registers, long identity,
                    CancellationToken cancellationToken = default) where T : IDomainObject
            => registers.FindRegister<T>().FindAsync<T>(identity, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IUnitOfWork unitOfWork, long identity,
                    CancellationToken cancellationToken = default) where T : IDomainObject
            => unitOfWork.Registers.FindAsync<T>(identity, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWorkProvider">Провайдер текущей единицы работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IUnitOfWorkProvider unitOfWorkProvider, long identity,
                    CancellationToken cancellationToken = default) where T : IDomainObject
            => unitOfWorkProvider.Instance.FindAsync<T>(identity, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPoint">Точка входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IEntryPoint entryPoint, long identity,
                    CancellationToken cancellationToken = default) where T : IDomainObject
            => entryPoint.UnitOfWorkProvider.FindAsync<T>(identity, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPointContext">Контекст выполнения точки входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IEntryPointContext entryPointContext, long identity,
                    CancellationToken cancellationToken = default) where T : IDomainObject
            => entryPointContext.EntryPoint.FindAsync<T>(identity, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask<T> FindAsync<T>(this IDomainObjectRegister register, long identity,
                    bool throwException = false, CancellationToken cancellationToken = default) where T : IDomainObject
        {
            var result = await register.FindAsync(identity, cancellationToken).ConfigureAwait(false);
            // The same rule as the synchronous overload applies: the error message is built only
            // for a missing object when throwException is true. Otherwise null flows to the cast.
            if (result is null & throwException)
                ThrowInternalException($"Не найден доменный объект '{WellknownDomainObjectDisplayNames.GetDisplayName(register.TypeId)}' с идентити '{identity}'.");
            return (T)result;
        }

        /// <summary>
        /// Найти доменный объект по его типу и идентификатору.
        /// Для работы этого метода, требуемый тип доменного объекта надо оформить как 
        /// <see langword="interface"/> с аттрибутом <see cref="DomainObjectInterfaceAttribute"/>.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="registers">Реестр доменных объектов.</param>
        /// <param name="identity">Уникальный идентификатор.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IDomainObjectRegisters registers, long identity,
                    bool throwException = false, CancellationToken cancellationToken = default) where T : IDomainObject
            => registers.FindRegister<T>().FindAsync<T>(identity, throwException, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IUnitOfWork unitOfWork, long identity,
                    bool throwException = false, CancellationToken cancellationToken = default) where T : IDomainObject
            => unitOfWork.Registers.FindAsync<T>(identity, throwException, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="unitOfWorkProvider">Провайдер текущей единицы работы.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IUnitOfWorkProvider unitOfWorkProvider, long identity,
                    bool throwException = false, CancellationToken cancellationToken = default) where T : IDomainObject
            => unitOfWorkProvider.Instance.FindAsync<T>(identity, throwException, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPoint">Точка входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IEntryPoint entryPoint, long identity,
                    bool throwException = false, CancellationToken cancellationToken = default) where T : IDomainObject
            => entryPoint.UnitOfWorkProvider.FindAsync<T>(identity, throwException, cancellationToken);

        /// <summary>
        /// Найти доменный объект по идентификатору.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="entryPointContext">Контекст выполнения точки входа.</param>
        /// <param name="identity">Уникальный идентификатор доменного объекта.</param>
        /// <param name="throwException">
        /// <b>true</b> - выбросить исключение <see cref="InternalException"/>, если объект не найден в базе данных.
        /// </param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        /// <returns>
        /// Инициализированный экземпляр доменного объекта. <b>null</b> - если объект не найден в базе данных.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ValueTask<T> FindAsync<T>(this IEntryPointContext entryPointContext, long identity,
                    bool throwException = false, CancellationToken cancellationToken = default) where T : IDomainObject
            => entryPointContext.EntryPoint.FindAsync<T>(identity, throwException, cancellationToken);

        /// <summary>
        /// Выбросить исключение <see cref="WorkflowException"/> с информацией о 
        /// том что текущщий блок работы не требует восттановления. Посыл <b>(hint)</b>.
        /// </summary>
        /// <param name="workflowException">Информация об исключении временной логики.</param>
        public static void ThrowWorkflowExceptionWithNoRollbackUnitOfWork(this WorkflowException workflowException)
        {
            // Only the presence of the key matters, because HasNoRollbackUnitOfWork checks
            // Data.Contains. The stored empty-string value is never read.
            workflowException.Data[NoRollbackUnitOfWork] = String.Empty;
            throw workflowException;
        }

        /// <summary>
        /// <b>true</b> - в исключение <see cref="WorkflowException"/>, содержатся
        /// данные о том что текущщий блок работы не требует восттановления. Посыл <b>(hint)</b>.
        /// </summary>
        /// <param name="workflowException">Информация об исключении временной логики.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool HasNoRollbackUnitOfWork(this WorkflowException workflowException)
            => workflowException.Data.Contains(NoRollbackUnitOfWork);

        /// <summary>
        /// Создать и Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <param name="entryPoint">Точка входа.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="context">Внешний контекст.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask CreateAndUsingUnitOfWorkAsync(this IEntryPoint entryPoint, Func<IUnitOfWork, CancellationToken, ValueTask> action,
                            object context = default, bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            // The created unit of work is passed to UsingUnitOfWorkAsync, which registers it as
            // current, disposes it and clears it afterwards. The caller never holds it.
            var unitOfWork = await entryPoint.CreateUnitOfWorkAsync(context, cancellationToken).ConfigureAwait(false);
            await unitOfWork.UsingUnitOfWorkAsync(action, autoCommit, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Создать и Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <param name="entryPoint">Точка входа.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="context">Внешний контекст.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask CreateAndUsingUnitOfWorkAsync(this IEntryPoint entryPoint, Func<CancellationToken, ValueTask> action,
                            object context = default, bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            // The action receives only the token. It reaches the new unit of work through the
            // provider, which UsingUnitOfWorkAsync sets before running it.
            var unitOfWork = await entryPoint.CreateUnitOfWorkAsync(context, cancellationToken).ConfigureAwait(false);
            await unitOfWork.UsingUnitOfWorkAsync(action, autoCommit, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Создать и Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <param name="entryPoint">Точка входа.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="context">Внешний контекст.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask<T> CreateAndUsingUnitOfWorkAsync<T>(this IEntryPoint entryPoint, Func<IUnitOfWork, CancellationToken, ValueTask<T>> action,
                            object context = default, bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            // The action's result is returned after the optional commit and disposal.
            var unitOfWork = await entryPoint.CreateUnitOfWorkAsync(context, cancellationToken).ConfigureAwait(false);
            return await unitOfWork.UsingUnitOfWorkAsync(action, autoCommit, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Создать и Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <param name="entryPoint">Точка входа.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="context">Внешний контекст.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask<T> CreateAndUsingUnitOfWorkAsync<T>(this IEntryPoint entryPoint, Func<CancellationToken, ValueTask<T>> action,
                            object context = default, bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            // The result is returned only after commit, disposal and clearing of the current unit
            // of work have finished.
            var unitOfWork = await entryPoint.CreateUnitOfWorkAsync(context, cancellationToken).ConfigureAwait(false);
            return await unitOfWork.UsingUnitOfWorkAsync(action, autoCommit, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask<T> UsingUnitOfWorkAsync<T>(this IUnitOfWork unitOfWork, Func<IUnitOfWork, CancellationToken, ValueTask<T>> action,
                                        bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // The unit of work is disposed when this block exits, which happens after any
                // auto-commit below. The outer finally runs after disposal, so the current unit of
                // work is cleared even if the action, the commit or the disposal throws.
                await using (unitOfWork.ConfigureAwait(false))
                {
                    // The unit of work is registered as current before the action runs. Code
                    // inside the action that goes through the provider, such as the
                    // IUnitOfWorkProvider Find overloads, then resolves to this unit of work.
                    unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(unitOfWork);
                    T result;
                    try
                    {
                        result = await action(unitOfWork, cancellationToken).ConfigureAwait(false);
                    }
                    catch (WorkflowException workflowException)
                    {
                        // A WorkflowException marked by
                        // ThrowWorkflowExceptionWithNoRollbackUnitOfWork still commits when
                        // autoCommit is set, and only then is rethrown. Any other exception type
                        // skips this catch and propagates without a commit.
                        if (autoCommit && workflowException.HasNoRollbackUnitOfWork())
                            await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                        // Rethrowing through ExceptionDispatchInfo keeps the stack trace captured
                        // where the action threw, even though a commit was awaited in between.
                        ExceptionDispatchInfo.Capture(workflowException).Throw();
                        // никогда не будет выполнен
                        throw;
                    }
                    // Without autoCommit the caller must commit inside the action. Otherwise the
                    // work is left to whatever the disposal does.
                    if (autoCommit)
                        await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                    return result;
                }
            }
            finally
            {
                // Clearing always happens, so after this call the provider no longer points to a
                // disposed unit of work.
                unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(null);
            }
        }

        /// <summary>
        /// Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask<T> UsingUnitOfWorkAsync<T>(this IUnitOfWork unitOfWork, Func<CancellationToken, ValueTask<T>> action,
                                        bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // The same order as the overload above applies: register as current, run the
                // action, commit if allowed, dispose, then clear the current unit of work in
                // finally.
                await using (unitOfWork.ConfigureAwait(false))
                {
                    // The action does not receive the unit of work here, so it can reach it only
                    // through the provider registration made on this line.
                    unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(unitOfWork);
                    T result;
                    try
                    {
                        result = await action(cancellationToken).ConfigureAwait(false);
                    }
                    catch (WorkflowException workflowException)
                    {
                        // A marked WorkflowException is committed before the rethrow only when
                        // autoCommit is true. Unmarked ones are never committed here.
                        if (autoCommit && workflowException.HasNoRollbackUnitOfWork())
                            await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                        // The original stack trace is preserved across the awaited commit.
                        ExceptionDispatchInfo.Capture(workflowException).Throw();
                        // никогда не будет выполнен
                        throw;
                    }
                    if (autoCommit)
                        await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                    return result;
                }
            }
            finally
            {
                // This runs after disposal and on every exit path.
                unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(null);
            }
        }

        /// <summary>
        /// Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask UsingUnitOfWorkAsync(this IUnitOfWork unitOfWork, Func<IUnitOfWork, CancellationToken, ValueTask> action,
                                        bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // Disposal follows the commit. Both happen before the finally clears the current
                // unit of work.
                await using (unitOfWork.ConfigureAwait(false))
                {
                    // This must be set before the action runs so that nested lookups through the
                    // provider see this unit of work.
                    unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(unitOfWork);
                    try
                    {
                        await action(unitOfWork, cancellationToken).ConfigureAwait(false);
                    }
                    catch (WorkflowException workflowException)
                    {
                        // The commit on the no-rollback marker only happens together with
                        // autoCommit.
                        if (autoCommit && workflowException.HasNoRollbackUnitOfWork())
                            await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                        // The rethrow keeps the original stack trace of the workflow exception.
                        ExceptionDispatchInfo.Capture(workflowException).Throw();
                        // никогда не будет выполнен
                        throw;
                    }
                    if (autoCommit)
                        await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                }
            }
            finally
            {
                // The current unit of work is cleared even when disposal throws.
                unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(null);
            }
        }

        /// <summary>
        /// Использовать <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="action">Выполняемое действие.</param>
        /// <param name="autoCommit">Автоматически выполняет фиксацию состояния.</param>
        /// <param name="cancellationToken">Признак отмены текущей задачи.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask UsingUnitOfWorkAsync(this IUnitOfWork unitOfWork, Func<CancellationToken, ValueTask> action,
                                        bool autoCommit = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // The order is set current, action, optional commit, dispose, then clear in
                // finally.
                await using (unitOfWork.ConfigureAwait(false))
                {
                    // The action gets only the token, so it can find this unit of work only
                    // through the provider.
                    unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(unitOfWork);
                    try
                    {
                        await action(cancellationToken).ConfigureAwait(false);
                    }
                    catch (WorkflowException workflowException)
                    {
                        // A marked WorkflowException is committed before the rethrow when
                        // autoCommit is true.
                        if (autoCommit && workflowException.HasNoRollbackUnitOfWork())
                            await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                        // The original stack trace is kept on rethrow.
                        ExceptionDispatchInfo.Capture(workflowException).Throw();
                        // никогда не будет выполнен
                        throw;
                    }
                    if (autoCommit)
                        await unitOfWork.CommitAsync(cancellationToken).ConfigureAwait(false);
                }
            }
            finally
            {
                // This clears the current unit of work on every exit path, after disposal.
                unitOfWork.EntryPoint.UnitOfWorkProvider.SetCurrentUnitOfWork(null);
            }
        }

        /// <summary>
        /// Получить произвольные данные ассоциированные с <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <typeparam name="T">Примитивный тип данных.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="id">Идентификатор произвольных данных ассоциированных с <see cref="IUnitOfWork"/>.</param>
        /// <returns>Произвольные данные ассоциированные с <see cref="IUnitOfWork"/>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetTag<T>(this IUnitOfWork unitOfWork, Guid id)
        {
            // HasTags is checked first, so a unit of work without tags is reported as missing data
            // without reading Tags. Both failures give the same message.
            if (!unitOfWork.HasTags)
                ThrowInternalException($"Не найдены произвольные ассоциированные данные по идентификатору '{id}'.");
            // The stored object is cast to T as is. A tag added under a different type fails with
            // InvalidCastException, not with the not-found message.
            if (!unitOfWork.Tags.TryGetValue(id, out var tag))
                ThrowInternalException($"Не найдены произвольные ассоциированные данные по идентификатору '{id}'.");
            return (T)tag;
        }

        /// <summary>
        /// Добавить произвольные данные ассоциированные с <see cref="IUnitOfWork"/>.
        /// </summary>
        /// <typeparam name="T">Примитивный тип данных.</typeparam>
        /// <param name="unitOfWork">Единица работы.</param>
        /// <param name="id">Идентификатор произвольных данных ассоциированных с <see cref="IUnitOfWork"/>.</param>
        /// <param name="instance">Экземпляр произвольных данных ассоциированных с <see cref="IUnitOfWork"/>.</param>
        /// <returns>Произвольные данные ассоциированные с <see cref="IUnitOfWork"/>.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T AddTag<T>(this IUnitOfWork unitOfWork, Guid id, T instance)
        {
            // A duplicate id is rejected with an explicit message before Add. An existing tag is
            // never overwritten.
            if (unitOfWork.Tags.ContainsKey(id))
                ThrowInternalException($"Произвольные ассоциированные данные с идентификатором '{id}' уде существуют.");
            unitOfWork.Tags.Add(id, instance);
            // The same instance is returned so the call can be used inline, for example var x =
            // uow.AddTag(id, new Foo()).
            return instance;
        }

        /// <summary>
        /// Найти экземпляр дфменного маппера.
        /// </summary>
        /// <typeparam name="T">Указывает интерфейс доменного объекта.</typeparam>
        /// <param name="mappers">Провайдер мапперов.</param>
        /// <returns>Инициализированный экземпляр.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetMapper<T>(this IMappers mappers) where T : IMapper
        {
            // The attribute must be declared on T itself. Inheritance is off, so an interface that
            // only derives from a marked one fails here.
            if (!typeof(T).IsDefined(typeof(MapperInterfaceAttribute), false))
                ThrowInternalException($"Для интерфейса маппера '{typeof(T).AssemblyQualifiedName}' не определён аттрибут '{typeof(MapperInterfaceAttribute).AssemblyQualifiedName}'.");
            // Indexing [0] relies on the IsDefined check above having thrown when the attribute is
            // absent.
            var attribute = (MapperInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(MapperInterfaceAttribute), false)[0];
            // The mapper is looked up by the id from the attribute and then cast to T. A mapper
            // registered under that id with another type throws InvalidCastException.
            return (T)mappers.GetMapper(attribute.MapperId);
        }

        /// <summary>
        /// Получить перечислитель коллекции доменных объектов.
        /// </summary>
        /// <typeparam name="T">Указывает интерфейс доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="selectFilter">Фильтр отбора доменных объектов.</param>
        /// <returns>Перечислитель коллекции доменных объектов.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static IEnumerable<T> GetObjectEnumerator<T>(this IDomainObjectRegister register, string selectFilter = default) where T : IDomainObject
        {
            // This is an iterator. The register is not queried until enumeration starts, and
            // enumerating twice queries it twice.
            var collection = register.GetObjectEnumerator(selectFilter);
            foreach (var domainObject in collection)
            {
                // Each item is cast on the fly, so a wrong item type throws in the middle of
                // enumeration after earlier items were yielded.
                yield return (T)domainObject;
            }
        }

        /// <summary>
        /// Получить страницу коллекции доменных объектов.
        /// </summary>
        /// <typeparam name="T">Указывает интерфейс доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="pageIndex">Порядковый номер начала страницы.</param>
        /// <param name="pageSize">Количество строк для страницы.</param>
        /// <param name="selectFilter">Фильтр отбора доменных объектов.</param>
        /// <returns>Коллекция доменных объектов.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static IList<T> GetObjectCollectionPage<T>(this IDomainObjectRegister register, int pageIndex,
                                    int pageSize, string selectFilter = default) where T : IDomainObject
        {
            // Unlike GetObjectEnumerator, this copies the page into a new list at once, so all
            // casts happen before returning.
            var collection = register.GetObjectCollectionPage(pageIndex, pageSize, selectFilter);
            var result = new List<T>();
            foreach (var domainObject in collection)
            {
                result.Add((T)domainObject);
            }
            return result;
        }

        /// <summary>
        /// Создать новый экземпляр доменного объекта.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="template">Шаблон данных нового доменного объекта.</param>
        /// <param name="cancellationToken">Отменяет асинхронную операцию.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async ValueTask<T> NewAsync<T>(this IDomainObjectRegister register, IDomainObjectTemplate template,
                        CancellationToken cancellationToken = default) where T : IDomainObject =>
                        (T)await register.NewAsync(template, cancellationToken).ConfigureAwait(false);

        /// <summary>
        /// Создать новый экземпляр доменного объекта.
        /// </summary>
        /// <typeparam name="T">Тип доменного объекта.</typeparam>
        /// <param name="register">Реестра доменных объектов.</param>
        /// <param name="template">Шаблон данных нового доменного объекта.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T New<T>(this IDomainObjectRegister register, IDomainObjectTemplate template) where T : IDomainObject =>
                        (T)register.New(template);

        /// <summary>
        /// Получить <see cref="IDomainObjectDataMapper"/> по типу данных доменных объектов.
        /// </summary>
        /// <param name="mappers">Коллекция мапперов.</param>
        /// <param name="typeId">Уникальный идендификатор типа доменного объекта.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static IDomainObjectDataMapper GetMapper(this IDomainObjectDataMappers mappers, Guid typeId)
        {
            // Lookup is by type id only. The result is returned as IDomainObjectDataMapper without
            // checking a concrete type.
            if (mappers.TryGetMapper(typeId, out var mapper))
                return mapper;
            ThrowInternalException($"Не найден маппер данных состояния доменных объектов типа '{typeId}'.");
            // This return is only reached if ThrowInternalException returns. It satisfies the
            // compiler's need for a return value.
            return null;
        }

        /// <summary>
        /// Получить <see cref="IDomainObjectDataMapper"/> по типу данных доменных объектов.
        /// </summary>
        /// <param name="mappers">Коллекция мапперов.</param>
        /// <param name="typeId">Уникальный идендификатор типа доменного объекта.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetMapper<T>(this IDomainObjectDataMappers mappers, Guid typeId) where T : IDomainObjectDataMapper
        {
            // A mapper found under the id but of another type throws InvalidCastException, not the
            // not-found message.
            if (mappers.TryGetMapper(typeId, out var mapper))
                return (T)mapper;
            ThrowInternalException($"Не найден маппер данных состояния доменных объектов типа '{typeId}'.");
            // This satisfies the compiler after the throw helper call.
            return default;
        }

        /// <summary>
        /// Попытаться получить маппер данных доменных объектов.
        /// </summary>
        /// <typeparam name="T">Тип маппера.</typeparam>
        /// <param name="mappers">Набор мапперов доменных объектов.</param>
        /// <param name="typeId">Уникальный идендификатор типа доменного объекта.</param>
        /// <param name="mapper">Возвращаемый маппер.</param>
        /// <returns><b>true</b> - если маппер найден.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryGetDomainService<T>(this IDomainObjectDataMappers mappers,
                                                  Guid typeId, out IDomainObjectDataMapper mapper) where T : IDomainObjectDataMapper
        {
            if (mappers.TryGetMapper(typeId, out var mapperFound))
            {
                // The cast to T acts only as a type check: a mismatch throws InvalidCastException.
                // The out parameter is still typed IDomainObjectDataMapper.
                mapper = (T)mapperFound;
                return true;
            }
            // The out parameter must be assigned on every path, so it is null when nothing is
            // found.
            mapper = null;
            return false;
        }

        /// <summary>
        /// Получить реестр доменных объектов.
        /// </summary>
        /// <param name="registers">Коллекция реестров доменных объектов.</param>
        /// <param name="typeId">Уникальный идендификатор типа доменных объектов.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static IDomainObjectRegister GetRegister(this IDomainObjectRegisters registers, Guid typeId)
        {
            // This is the type-id lookup that FindRegister and the attribute-based overloads end
            // in.
            if (registers.TryGetRegister(typeId, out var register))
                return register;
            ThrowInternalException($"Не найден реестр доменнах объектов типа '{typeId}'.");
            // This satisfies the compiler after the throw helper call.
            return null;
        }

        /// <summary>
        /// Попытаться получить реестр доменных объектов.
        /// </summary>
        /// <typeparam name="T">Тип реестра.</typeparam>
        /// <param name="registers">Набор реестров доменных объектов.</param>
        /// <param name="typeId">Уникальный идендификатор типа доменного объекта.</param>
        /// <param name="register">Возвращаемый реестр.</param>
        /// <returns><b>true</b> - если реестр найден.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryGetRegister<T>(this IDomainObjectRegisters registers,
                                                  Guid typeId, out IDomainObjectRegister register) where T : IDomainObjectRegister
        {
            if (registers.TryGetRegister(typeId, out var registerFound))
            {
                // The cast to T checks the type and throws InvalidCastException on mismatch. The
                // out value keeps the base interface type.
                register = (T)registerFound;
                return true;
            }
            // The out parameter is null when no register exists for the id.
            register = null;
            return false;
        }

        /// <summary>
        /// Получить реестр доменных объектов.
        /// </summary>
        /// <typeparam name="T">Интерфейс реестра.</typeparam>
        /// <param name="registers">Коллекция реестров доменных объектов.</param>
        /// <param name="typeId">Уникальный идендификатор типа доменных объектов.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetRegister<T>(this IDomainObjectRegisters registers, Guid typeId) where T : IDomainObjectRegister
        {
            // A register of another type under the same id throws InvalidCastException instead of
            // the not-found message.
            if (registers.TryGetRegister(typeId, out var register))
                return (T)register;
            ThrowInternalException($"Не найден реестр доменнах объектов типа '{typeId}'.");
            // This satisfies the compiler after the throw helper call.
            return default;
        }

        /// <summary>
        /// Получить реестр доменных объектов.
        /// </summary>
        /// <typeparam name="T">Интерфейс реестра.</typeparam>
        /// <param name="registers">Коллекция реестров доменных объектов.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetRegister<T>(this IDomainObjectRegisters registers) where T : IDomainObjectRegister
        {
            // This overload reads DomainObjectRegistersInterfaceAttribute from the register
            // interface. FindRegister reads DomainObjectInterfaceAttribute from the domain object
            // interface instead. The attribute must be declared directly on T.
            if (!typeof(T).IsDefined(typeof(DomainObjectRegistersInterfaceAttribute), false))
                ThrowInternalException($"Для интерфейса рееста доменных объектов '{typeof(T).AssemblyQualifiedName}' не определён аттрибут '{typeof(DomainObjectRegistersInterfaceAttribute).AssemblyQualifiedName}'.");
            // Indexing [0] depends on the IsDefined check above.
            var attribute = (DomainObjectRegistersInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(DomainObjectRegistersInterfaceAttribute), false)[0];
            return (T)registers.GetRegister(attribute.DomainObjectTypeId);
        }

        /// <summary>
        /// Найти реестр доменных объектов.
        /// </summary>
        /// <param name="registers">Реестр реестров домыенных объектов.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static IDomainObjectRegister FindRegister<T>(this IDomainObjectRegisters registers) where T : IDomainObject
        {
            // The attribute is required on the domain object interface itself, not inherited. The
            // Find and FindAsync overloads taking IDomainObjectRegisters reach this check.
            if (!typeof(T).IsDefined(typeof(DomainObjectInterfaceAttribute), false))
                ThrowInternalException($"Для интерфейса доменного объекта '{typeof(T).AssemblyQualifiedName}' не определён аттрибут '{typeof(DomainObjectInterfaceAttribute).AssemblyQualifiedName}'.");
            // Indexing [0] depends on the IsDefined check above.
            var attribute = (DomainObjectInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(DomainObjectInterfaceAttribute), false)[0];
            // A type id with no register throws inside GetRegister, so this never returns null for
            // a missing register when the throw helper throws.
            return registers.GetRegister(attribute.DomainObjectTypeId);
        }

        /// <summary>
        /// Найти реестр доменных объектов.
        /// </summary>
        /// <param name="unitOfWork">Единица работы.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static IDomainObjectRegister FindRegister<T>(this IUnitOfWork unitOfWork) where T : IDomainObject
        {
            // This duplicates the check of the IDomainObjectRegisters overload but goes through
            // unitOfWork.Registers.
            if (!typeof(T).IsDefined(typeof(DomainObjectInterfaceAttribute), false))
                ThrowInternalException($"Для интерфейса доменного объекта '{typeof(T).AssemblyQualifiedName}' не определён аттрибут '{typeof(DomainObjectInterfaceAttribute).AssemblyQualifiedName}'.");
            // Indexing [0] depends on the IsDefined check above.
            var attribute = (DomainObjectInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(DomainObjectInterfaceAttribute), false)[0];
            return unitOfWork.Registers.GetRegister(attribute.DomainObjectTypeId);
        }

        /// <summary>
        /// Найти реестр доменных объектов.
        /// </summary>
        /// <typeparam name="TDomainObjectRegister">Указывает интерфейс доменного объекта.</typeparam>
        /// <typeparam name="TCastDomainObjectRegister">Указывает интерфейс приводимый доменного объекта.</typeparam>
        /// <param name="registers">Реестр реестров домыенных объектов.</param>
        public static TCastDomainObjectRegister GetRegisterAs<TDomainObjectRegister, TCastDomainObjectRegister>(this IDomainObjectRegisters registers) where TDomainObjectRegister : IDomainObjectRegister
        {
            // The register interface named by the first type argument only supplies the attribute.
            // The returned object is checked against the second type argument.
            if (!typeof(TDomainObjectRegister).IsDefined(typeof(DomainObjectRegistersInterfaceAttribute), false))
                ThrowInternalException($"Для интерфейса рееста доменных объектов '{typeof(TDomainObjectRegister).AssemblyQualifiedName}' не определён аттрибут '{typeof(DomainObjectRegistersInterfaceAttribute).AssemblyQualifiedName}'.");
            var attribute = (DomainObjectRegistersInterfaceAttribute)typeof(TDomainObjectRegister).GetCustomAttributes(typeof(DomainObjectRegistersInterfaceAttribute), false)[0];
            // This resolves through the throwing GetRegister, so a missing id fails there and not
            // at the type check below.
            var register = registers.GetRegister(attribute.DomainObjectTypeId);
            // The is pattern returns the register only if it implements TCastDomainObjectRegister.
            // Otherwise a direct InternalException names both types.
            if (register is TCastDomainObjectRegister retRegister)
                return retRegister;
            throw new InternalException($"Реестр '{register.GetType().AssemblyQualifiedName}' не реазизует '{typeof(TCastDomainObjectRegister).AssemblyQualifiedName}'.");
        }

        /// <summary>
        /// This is the key placed into Exception.Data to mark a WorkflowException as not requiring
        /// rollback. Both the setter and the check use this one field, so they must stay in sync.
        /// </summary>
        private static readonly string NoRollbackUnitOfWork = "$__NoRollbackUnitOfWork";
    }
}
