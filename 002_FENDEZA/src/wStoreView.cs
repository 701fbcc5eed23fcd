/*
 * Finds the exit button and the item grid, registers a listener on the Toggle of every grid child
 * and keeps those children in Store_Items, then switches all toggles off. Exiting plays a click
 * sound and hides the window named wStore.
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
        private List<GameObject> Store_Items = new List<GameObject>();


        public wStoreView()
        {
        }

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Grid_Store = _view.transform.Find("Store/Grid_Store").gameObject;
            InitStore();
        }

        /** store **/
        void InitStore()
        {
            SetBtnEvent();
            InitStoreItems();
        }

        void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
        }

        void InitStoreItems()
        {
            // Each direct child of Grid_Store must carry a Toggle; the foreach variable is fresh
            // for each iteration, so each delegate passes its own child's Toggle.
            foreach (Transform child in Grid_Store.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool b) {
                    SelectedItems(child.GetComponent<Toggle>());
                });
                Store_Items.Add(child.gameObject);
            }
            SetStore();
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        void SetStore()
        {
            // Requires a ToggleGroup on Grid_Store; ResetStore repeats this on exit so a selection
            // does not carry over to the next opening.
            Grid_Store.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        public void ResetStore()
        {
            Grid_Store.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        /// <summary>
        /// 退出
        /// </summary>
        void onExitClick()
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect();
            WindowsController.HideWin("wStore");
        }


        /// <summary>
        /// 物品Tooglevalue改变
        /// </summary>
        /// <param name="toggle"></param>
        void SelectedItems(Toggle toggle)
        {
        }
       
    }
}
