/*
 * Base for presenters of a view type T. BindView creates a T and initializes it with a GameObject,
 * and Show, Close and Hide forward to that view.
 */
using UnityEngine;
public abstract class Presenter<T> where T : FENDEZA.View
{
    /// <summary>
    /// Static, so all presenters with the same T share one view, and each BindView replaces it.
    /// </summary>
    public static T _view = default(T);
    public void BindView(GameObject view)
    {
        _view = System.Activator.CreateInstance<T>();
        _view.Init(view);
    }
    public abstract void Init();
    public abstract void OnRefresh();
    public abstract void OnShow();
    public abstract void OnExit();
    public abstract void OnClose();
    public abstract void OnHide();
    public abstract void OnUpdate();
    public abstract void OnDestory();

    public virtual void Show()
    {
        _view.Show();
    }
    public virtual void Close()
    {
        _view.Close();
    }
    public virtual void Hide()
    {
        _view.Hide();
    }
}
