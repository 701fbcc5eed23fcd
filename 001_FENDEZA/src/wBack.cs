/*
 * Presenter for the back button window; every lifecycle hook is empty, so all of its behaviour
 * lives in wBackView.
 */
using UnityEngine;
namespace FENDEZA
{

public class wBack : Presenter<wBackView>
{
    public override void Init()
    {

    }

    public override void OnClose()
    {

    }

    public override void OnDestory()
    {

    }

    public override void OnExit()
    {

    }

    public override void OnHide()
    {

    }

    public override void OnRefresh()
    {

    }

    public override void OnShow()
    {

    }

    public override void OnUpdate()
    {

    }
}
}
