// Stand-in for the maker's Acme.Wattle.Common.Exceptions assembly, which no registry serves:
// only the exceptions and the throw helper that the library uses.
namespace Acme.Wattle.Common.Exceptions
{
    /// <summary>
    /// Failure inside the framework's own code.
    /// </summary>
    public class InternalException : Exception
    {
        public InternalException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Failure of a business workflow.
    /// </summary>
    public class WorkflowException : Exception
    {
        public WorkflowException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Throws the framework's exceptions.
    /// </summary>
    public static class WattleThrowsHelper
    {
        public static void ThrowInternalException(string message) => throw new InternalException(message);
    }
}
