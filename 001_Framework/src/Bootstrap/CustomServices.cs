/*
 * Game-specific hook that Bootstrap calls after registering the core services.
 */
using UnityEngine;

namespace Framework
{
    public abstract class CustomServices : MonoBehaviour
    {
        public abstract void Init();
    }
}
