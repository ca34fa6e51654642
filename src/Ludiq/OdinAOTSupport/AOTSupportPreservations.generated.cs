/*
 * Declares an empty static class that Unity's [Preserve] attribute keeps from code stripping.
 */
using UnityEngine.Scripting;

namespace Ludiq.OdinAOTSupport
{
    [Preserve]
    static class PreventCodeStrippingViaReferences
    {
        static PreventCodeStrippingViaReferences()
        {
        }
    }
}
