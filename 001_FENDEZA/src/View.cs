/*
 * Base class for every window view: it holds the window's root object and a WinState that gates
 * showing, hiding and closing. Busy blocks all three transitions, and each call is skipped when
 * the window is already in the target state. Objects on layer 5, Unity's UI layer, also get their
 * CanvasGroup switched, so hidden windows are transparent and ignore clicks; such objects must
 * carry that component.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class View
{
    public GameObject _view = null;
    public WindowsState WinState = WindowsState.NoStart;

    public virtual void Init(GameObject view) {
        this._view = view;
    }

    public virtual void Show() {
        if (WinState == WindowsState.Busy||WinState == WindowsState.Show) return;

        if (_view.layer == 5)
        {
            _view.transform.localPosition = Vector3.zero;
            _view.GetComponent<CanvasGroup>().alpha = 1.0f;
            _view.GetComponent<CanvasGroup>().interactable = true;
            _view.GetComponent<CanvasGroup>().blocksRaycasts = true;
            _view.SetActive(true);
            Top();
        }
        else
        {
            _view.transform.localPosition = Vector3.zero;
            _view.SetActive(true);
        }

        WinState = WindowsState.Show;
    }
    public virtual void Hide() {
        if (WinState == WindowsState.Busy||WinState == WindowsState.Hide) return;

        if (_view.layer == 5)
        {
            // Hide only moves the window far off screen and leaves it active, while Close also
            // deactivates it.
            _view.transform.localPosition = new Vector3(0, -10000, 0);
            _view.GetComponent<CanvasGroup>().alpha = 0.0f;
            _view.GetComponent<CanvasGroup>().interactable = false;
            _view.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        else
        {
            _view.transform.localPosition = new Vector3(0, -10000, 0);
        }

        WinState = WindowsState.Hide;
    }
    public virtual void Close() {
        if (WinState == WindowsState.Busy||WinState == WindowsState.Close){
            return;
        }
        if (_view.layer == 5)
        {
            _view.transform.localPosition = new Vector3(0, -10000, 0);
            _view.GetComponent<CanvasGroup>().alpha = 0.0f;
            _view.GetComponent<CanvasGroup>().interactable = false;
            _view.GetComponent<CanvasGroup>().blocksRaycasts = false;
            _view.SetActive(false);
        }
        else
        {
            _view.transform.localPosition = new Vector3(0, -10000, 0);
            _view.SetActive(false);
        }

        WinState = WindowsState.Close;
    }
    /// <summary>
    /// The last sibling is drawn after the others under the same parent, so this puts the window on
    /// top.
    /// </summary>
    public void Top() {
        _view.transform.SetAsLastSibling();
    }
}
