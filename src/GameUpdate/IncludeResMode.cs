/*
 * Selects None (zero) or All (one) as the include-resource mode.
 */
using UnityEngine;

namespace GameUpdate
{
    public enum IncludeResMode
    {
        IncludeResMode_None,
        IncludeResMode_All,
    }
}
