/*
 * Finds the exit button and two sliders under the window root and wires them, so moving a slider
 * writes its config volume and tells the audio controller to apply it. The presenter can also push
 * the stored volumes back into the sliders.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wSoundView : View
    {
        private Button Btn_Exit;
        private Slider Slider_Sound;
        private Slider Slider_Music;

        public wSoundView()
        {
        }

        public override void Init(GameObject view)
        {
            base.Init(view);
            // The exit button field is bound to the child named Btn_Mask; base.Init must run first
            // because Find uses its root.
            Btn_Exit = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            Slider_Sound = _view.transform.Find("Slider_Sound").GetComponent<Slider>();
            Slider_Music = _view.transform.Find("Slider_Music").GetComponent<Slider>();
            InitSound();
        }

        private void InitSound()
        {
            SetWidgetEvent();
        }

        public void SetSlider()
        {
            // Setting a Slider's value to a different number fires onValueChanged, which writes
            // the same volume back to the config and reapplies it.
            Slider_Music.value = (float)GameProfile.Config.musicVolume;
            Slider_Sound.value = (float)GameProfile.Config.soundVolume;
        }

        private void SetWidgetEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
            Slider_Sound.onValueChanged.AddListener(onSoundChanged);
            Slider_Music.onValueChanged.AddListener(onMusicChanged);
        }

        private void onExitClick()
        {
            WindowsController.HideWin("wSound");
        }

        private void onSoundChanged(float volume)
        {
            GameProfile.Config.soundVolume = volume;
            QMonoSingleton<AudioController>.I.SetSoundVolume();
        }

        private void onPointerUp(UnityEngine.EventSystems.PointerEventData obj)
        {
        }

        private void onMusicChanged(float volume)
        {
            GameProfile.Config.musicVolume = volume;
            QMonoSingleton<AudioController>.I.SetMusicVolume();
        }
    }
}
