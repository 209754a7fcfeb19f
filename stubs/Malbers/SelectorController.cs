// Stand-in for Malbers Animations' selector: the items on show, the index of the focused one, and
// what the scene wires to a change of focus. A swipe moves the focus round the ring of items;
// opening shows the focused one as a change does.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace MalbersAnimations.Selector
{
    public class SelectorController : MonoBehaviour
    {
        public List<Transform> Items = new List<Transform>();
        public int FocusedItemIndex;
        public UnityEvent OnFocusChanged = new UnityEvent();

        /// <summary>On open the first focus runs what is wired to a change, as a swipe does.</summary>
        void OnEnable() => OnFocusChanged.Invoke();

        /// <summary>Moves the focus by step items (round the ring) and runs what is wired to the change.</summary>
        public void Swipe(int step)
        {
            FocusedItemIndex = ((FocusedItemIndex + step) % Items.Count + Items.Count) % Items.Count;
            OnFocusChanged.Invoke();
        }
    }
}
