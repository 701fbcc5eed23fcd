/*
 * Presents the equipment window; every lifecycle hook is empty, so its behaviour comes from the
 * Presenter base and wEquipmentsView.
 */
using UnityEngine;
using DG.Tweening;

namespace FENDEZA
{
    public class wEquipments : Presenter<wEquipmentsView>
    {
        public override void Init()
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

        public override void OnClose()
        {
        }

        public override void OnDestory()
        {
        }

        public override void OnUpdate()
        {

        }
    }
}
