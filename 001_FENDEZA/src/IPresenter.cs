using UnityEngine;

public interface IPresenter
{
    /// <summary>
    /// Called when app start
    /// </summary>
    void OnStart();
    /// <summary>
    /// Trigered when window show
    /// </summary>
    void OnEnter();

    /// <summary>
    /// Triggered when window hide
    /// </summary>
    void OnLeave();

    /// <summary>
    /// Triggered when close app
    /// </summary>
    void OnStop();

    /// <summary>
    /// Triggered when destory app
    /// </summary>
    void OnDestroy();

    /// <summary>
    /// Bind view to presenter
    /// </summary>
    /// <param name="go"></param>
    void BindView(GameObject go);
}
