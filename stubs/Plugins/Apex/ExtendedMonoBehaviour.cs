// Replacement for Apex Path's ExtendedMonoBehaviour: a MonoBehaviour whose OnStartAndEnable runs on Start and on every OnEnable after that, as Apex does.
using UnityEngine;

namespace Apex
{
    /// <summary>
    /// The base of Apex's components. Subclasses put their set-up in OnStartAndEnable, which runs once
    /// the object has started and again each time it is enabled later.
    /// </summary>
    public abstract class ExtendedMonoBehaviour : MonoBehaviour
    {
        private bool hasStarted;

        protected virtual void Start()
        {
            hasStarted = true;
            OnStartAndEnable();
        }

        protected virtual void OnEnable()
        {
            if (hasStarted)
                OnStartAndEnable();
        }

        /// <summary>Runs on Start and on every later OnEnable.</summary>
        protected virtual void OnStartAndEnable()
        {
        }
    }
}
