/*
 * Store window view. Init finds the exit button and the item grid under the window root, and binds
 * the exit click. It binds a change listener to every item toggle in the grid and records each
 * item in Store_Items. It then clears all selections, which ResetStore also does for the presenter
 * on exit. The exit click plays the click sound and hides the "wStore" window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wStoreView : View
    {
        private Button Btn_Exit;

        private GameObject Grid_Store;
        /// <summary>
        /// Filled once in InitStoreItems with every direct child of the grid, in hierarchy order.
        /// </summary>
        private List<GameObject> Store_Items = new List<GameObject>();
        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Grid_Store = _view.transform.Find("Store/Grid_Store").gameObject;
            InitStore();
        }

        private void InitStore()
        {
            SetBtnEvent();
            InitStoreItems();
        }

        /// <summary>
        /// 给退出按钮增加事件
        /// </summary>
        void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
            
        }

        /// <summary>
        /// 初始化商城列表
        /// </summary>
        void InitStoreItems()
        {
            // Only direct children are visited, and each one must carry a Toggle component.
            foreach (Transform child in Grid_Store.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener(
                    (bool e) =>
                    {
                        // The lambda captures the foreach variable. In C# 5 and later each pass
                        // gets its own copy, so every listener passes its own item's toggle. It
                        // fires for both selection and deselection, because the bool is ignored.
                        SelectedItems(child.GetComponent<Toggle>());
                    }
                    );
                Store_Items.Add(child.gameObject);
            }
            
            SetStore();
        }

        /// <summary>
        /// 取消所有物品的选中状态
        /// </summary>
        void SetStore()
        {
            // Grid_Store must carry a ToggleGroup. Switching the toggles off also fires each
            // item's change listener.
            Grid_Store.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }
        public void ResetStore()
        {
               Grid_Store.GetComponent<ToggleGroup>().SetAllTogglesOff();            
        }
        /// <summary>
        /// 退出按钮绑定
        /// </summary>
        void onExitClick()
        {
            
            // The click sound plays before the window hides.
            QMonoSingleton<AudioController>.I.PlayClickEffect();
            WindowsController.HideWin("wStore");
        }
        /// <summary>
        /// 商城中选择物品绑定
        /// </summary>
        /// <param name="toggle"></param>
        void SelectedItems(Toggle toggle)
        {

        }

    }


}
