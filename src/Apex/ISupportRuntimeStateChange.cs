/*
 * Contract for objects that can be told to re-evaluate their state at runtime by calling
 * ReevaluateState.
 */
namespace Apex {
    public interface ISupportRuntimeStateChange {
        void ReevaluateState();
    }
}
