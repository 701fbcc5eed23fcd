/*
 * Presenter for the store window. Its only action is on exit, where it has its view switch off
 * every item toggle so the store opens with nothing selected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wStore:Presenter<wStoreView>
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
            _view.ResetStore();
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
