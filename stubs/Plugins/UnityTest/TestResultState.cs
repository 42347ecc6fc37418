// Replacement for Unity Test Tools' TestResultState: the outcomes of a test (a plain enum).
namespace UnityTest
{
    /// <summary>The outcome of a test.</summary>
    public enum TestResultState
    {
        Inconclusive = 0,
        NotRunnable = 1,
        Skipped = 2,
        Ignored = 3,
        Success = 4,
        Failure = 5,
        Error = 6,
        Cancelled = 7
    }
}
