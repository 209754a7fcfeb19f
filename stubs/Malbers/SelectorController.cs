// Stand-in for Malbers Animations' selector: the items on show and the index of the focused one.
using System.Collections.Generic;
using UnityEngine;

namespace MalbersAnimations.Selector
{
    public class SelectorController : MonoBehaviour
    {
        public List<Transform> Items = new List<Transform>();
        public int FocusedItemIndex;
    }
}
