/*
 * Equipment window view whose only control is the Btn_Mask button. Tapping it hides the window
 * through WindowsController, using its name "wEquipments".
 */
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA {
    public class wEquipmentsView : View
    {
        // 面板容器
        Button Btn_Mask;

        public wEquipmentsView() { }

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            SetBtnEvent();
        }
        private void SetBtnEvent() {
            Btn_Mask.onClick.AddListener(onMaskClick);
        }
        private void onMaskClick() {
            WindowsController.HideWin("wEquipments");
        }
    }
}
