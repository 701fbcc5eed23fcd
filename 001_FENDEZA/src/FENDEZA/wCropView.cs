/*
 * Shows one plant button per plot over the courtyard. Init numbers the CropNotice children from 1
 * in noticeDic and wires each button to open the planting window for its plot. SetCropNotice shows
 * a button only while its plot is empty. SetFirstOpen hides the window and registers AnimEnd;
 * PlayFirstAnim plays the clip, and AnimEnd makes the window interactive again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FENDEZA
{
    public class wCropView : View
    {
        private Dictionary<string, GameObject> noticeDic = new Dictionary<string,GameObject>();

        private GameObject CropNotice;
        public override void Init(GameObject view)
        {
            base.Init(view);
            CropNotice = _view.transform.Find("CropNotice").gameObject;
            InitCrop();
        }



        private void InitCrop()
        {
            InitNotice();
            SetBtnEvent();
        }

        private void InitNotice()
        {
            int IndexCounter = 1;
            foreach (Transform notice in CropNotice.transform)
            {
                noticeDic.Add(IndexCounter.ToString(), notice.gameObject);
                // The lambda captures that iteration's notice and reads its sibling index at click
                // time, so the first child opens plot 1.
                notice.Find("Btn_PlantNotice").GetComponent<Button>().onClick.AddListener(() =>
                {
                    onPlantNoticeClick(notice.GetSiblingIndex() + 1);
                });

                IndexCounter++;
            }
        }

        private void SetBtnEvent()
        {
        }

        public void SetCropNotice(int landIndex)
        {
            Button Btn_PlantNotice = noticeDic[landIndex.ToString()].transform.Find("Btn_PlantNotice").GetComponent<Button>();
            // The button is shown only when the profile holds no crop under this plot number.
            if(!GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                Btn_PlantNotice.gameObject.SetActive(true);
            } else
            {
                Btn_PlantNotice.gameObject.SetActive(false);
            }
        }

        private void onPlantNoticeClick(int index)
        {
            AudioController.I.PlayClickEffect(null);
            wPlant.OpenPlant(index);
        }

        public void SetFirstOpen()
        {
            // Busy with alpha 0 and no interaction until the intro clip ends and AnimEnd runs.
            WinState = WindowsState.Busy;
            _view.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _view.gameObject.GetComponent<CanvasGroup>().interactable = false;
            TAnim.SetAnimEndEvent(_view.gameObject.GetComponent<Animation>(), AnimEnd, _view.gameObject.GetComponent<Animation>().clip.length, "AnimEnd");
        }

        public void PlayFirstAnim()
        {
            _view.gameObject.GetComponent<Animation>().Play();
        }

        private void AnimEnd()
        {
            _view.gameObject.GetComponent<CanvasGroup>().interactable = true;
            WinState = WindowsState.Show;
        }
    }
}
