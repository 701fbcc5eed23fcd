/*
 * Crop window view. Init finds the CropNotice panel, keys each child notice by its 1-based
 * position, and wires its plant button to open the plant window for that plot. SetCropNotice shows
 * a plot's plant button only while the profile has no crop for that plot. SetFirstOpen hides and
 * locks the panel and marks it Busy until the intro clip, started by PlayFirstAnim, ends in
 * AnimEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

namespace FENDEZA
{
    public class wCropView : View
    {
        #region Private

        //种植提示栏
        GameObject CropNotice;

        Dictionary<string, GameObject> noticeDic = new Dictionary<string, GameObject>();
        #endregion
        #region Public

        public wCropView() { }

        #region             基础控制

        public override void Init(GameObject view)
        {
            base.Init(view);
            CropNotice = _view.transform.Find("CropNotice").gameObject;
            InitCrop();
        }

        //初始化
        void InitCrop()
        {
            //初始提示
            InitNotice();
            //按钮事件
            SetBtnEvent();
        }

        //按钮事件
        void SetBtnEvent()
        {
        }
        #endregion

        #region             CropNotice栏
        //初始化耕地提示
        void InitNotice()
        {
            int index = 1;
            foreach (Transform notice in CropNotice.transform)
            {
                noticeDic.Add(index.ToString(), notice.gameObject);
                // The lambda captures this iteration's notice and reads its sibling index when
                // clicked, so button N opens plot N as long as the notices are in plot order.
                notice.Find("Btn_PlantNotice").GetComponent<Button>().onClick.AddListener(()=> {
                    onPlantNoticeClick(notice.GetSiblingIndex() + 1);
                });
                index++;
            }
        }
        public void SetCropNotice(int landIndex)
        {
            Button plant = noticeDic[landIndex.ToString()].transform.Find("Btn_PlantNotice").GetComponent<Button>();
            if (!GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                plant.gameObject.SetActive(true);
            }
            else
            {
                plant.gameObject.SetActive(false);
            }
        }

        void onPlantNoticeClick(int index)
        {
            QMonoSingleton<AudioController>.I.PlayClickEffect();
            wPlant.OpenPlant(index);
        }
        #endregion

        #region             开启过场动画
        //设置开启视野
        public void SetFirstOpen()
        {
            WinState = WindowsState.Busy;
            // Setting alpha to 0 and interactable to false keeps the panel invisible and
            // untappable before the clip plays; AnimEnd turns interactable back on but does not
            // set alpha.
            _view.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _view.gameObject.GetComponent<CanvasGroup>().interactable = false;
            TAnim.SetAnimEndEvent(_view.gameObject.GetComponent<Animation>(), AnimEnd, _view.gameObject.GetComponent<Animation>().clip.length,"AnimEnd");
        }
        //动画播放
        public void PlayFirstAnim()
        {
            _view.gameObject.GetComponent<Animation>().Play();
        }
        void AnimEnd()
        {
            _view.gameObject.GetComponent<CanvasGroup>().interactable = true;
            WinState = WindowsState.Show;
        }
        #endregion
        #endregion
    }
}
