/*
 * Moves one scene object between shown, hidden and closed states and records the result in
 * WinState, so a repeated call does nothing. UI objects also get their CanvasGroup switched, while
 * other objects are only moved and activated. Hide keeps the object active but parks it far below,
 * and Close also deactivates it.
 */
using UnityEngine;

namespace FENDEZA {
    public abstract class View
    {
        /// <summary>
        /// Root object set by Init; every other method reads it, so Init must run first.
        /// </summary>
        public GameObject _view = null;
        public WindowsState WinState = WindowsState.NoStart;

        public virtual void Init(GameObject view)
        {
            _view = view;
        }

        public virtual void Show()
        {
            // Busy blocks all three transitions, and Show also returns when the window is already
            // shown, so Top is not repeated.
            if (WinState == WindowsState.Busy || WinState == WindowsState.Show)
                return;
            //UGUI上的物体
            if (_view.layer == 5)
            {
                // Layer 5 is Unity's built-in UI layer; this branch expects a CanvasGroup on the
                // root and restores full alpha, input and raycast blocking.
                _view.transform.localPosition = Vector3.zero;
                _view.GetComponent<CanvasGroup>().alpha = 1;
                _view.GetComponent<CanvasGroup>().interactable = true;
                _view.GetComponent<CanvasGroup>().blocksRaycasts = true;
                _view.SetActive(true);
                // Moving it to the last sibling makes UGUI draw it above the other windows under
                // the same parent.
                Top();
            }
            else
            {
                _view.transform.localPosition = Vector3.zero;
                _view.SetActive(true);
            }
            WinState = WindowsState.Show;
        }

        public virtual void Hide()
        {
            if (WinState == WindowsState.Busy || WinState == WindowsState.Hide)
                return;
            //UGUI上的物体
            if (_view.layer == 5)
            {
                // Hide leaves the object active, so its scripts keep running; it is only moved to
                // y -10000 and made invisible and unclickable.
                _view.transform.localPosition = new Vector3(0, -10000, 0);
                _view.GetComponent<CanvasGroup>().alpha = 0;
                _view.GetComponent<CanvasGroup>().interactable = false;
                _view.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            else
            {
                _view.transform.localPosition = new Vector3(0,- 10000,0);
            }
            WinState = WindowsState.Hide;
        }

        public virtual void Close()
        {          
            if (WinState == WindowsState.Busy || WinState == WindowsState.Close)
                return;
            //UGUI上的物体
            if (_view.layer == 5)
            {
                // Close does the same as Hide and then deactivates the object, so Show must
                // reactivate it.
                _view.transform.localPosition = new Vector3(0, -10000, 0);
                _view.GetComponent<CanvasGroup>().alpha = 0;
                _view.GetComponent<CanvasGroup>().interactable = false;
                _view.GetComponent<CanvasGroup>().blocksRaycasts = false;
                _view.SetActive(false);
            }
            else
            {
                _view.transform.localPosition = new Vector3(0,- 10000,0);
                _view.SetActive(false);
            }
            WinState = WindowsState.Close;
        }


        public void Top()
        {
            _view.transform.SetAsLastSibling();
        }
    }
}
