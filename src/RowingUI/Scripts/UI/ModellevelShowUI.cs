/*
 * Declares an empty internal class ModellevelShowUI in the RowingUI namespace.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace RowingUI.Scripts.UI {
    internal class ModellevelShowUI {
    }
}
