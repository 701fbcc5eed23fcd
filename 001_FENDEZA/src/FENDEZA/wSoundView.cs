/*
 * Settings window view for sound-effect and music volume. Init finds the exit control and both
 * sliders under the window root, then wires their events. Moving a slider writes the new value
 * into GameProfile.Config and asks the AudioController singleton to apply it. SetSlider does the
 * reverse and copies the saved config values onto the sliders. The exit control hides the "wSound"
 * window through WindowsController.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class wSoundView : View
    {
        private Button Btn_Exit;

        private Slider Slider_Sound;//音效
        private Slider Slider_Music;//音乐
        /// <summary>
        /// Runs the base setup first so that _view is set before the child lookups below use it.
        /// </summary>
        public override void Init(GameObject view)
        {
            base.Init(view);
            // The exit handler is bound to the object named Btn_Mask, so a click on it closes the
            // window.
            Btn_Exit = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            Slider_Sound = _view.transform.Find("Slider_Sound").GetComponent<Slider>();
            Slider_Music = _view.transform.Find("Slider_Music").GetComponent<Slider>();

            InitSound();
        }

        private void InitSound()
        {

            SetWidgetEvent();

        }
        /// <summary>
        /// Init does not call this, so the sliders show the saved volumes only after a caller runs
        /// it. Setting a Slider's value to a different number fires its onValueChanged listeners,
        /// which write the same value back to the config and reapply it.
        /// </summary>
        public void SetSlider()
        {
            Slider_Music.value = (float)GameProfile.Config.musicVolume;
            Slider_Sound.value = (float)GameProfile.Config.soundVolume;
        }

        /// <summary>
        /// Button事件注册
        /// </summary>
        void SetWidgetEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
            Slider_Sound.onValueChanged.AddListener(onSoundChanged);
            Slider_Music.onValueChanged.AddListener(onMusicChanged);
        }

        /// <summary>
        /// 取消
        /// </summary>
        void onExitClick()
        {
            WindowsController.HideWin("wSound");
        }

        /// <summary>
        /// 调节声音大小
        /// </summary>
        /// <param name="volume"></param>
        void onSoundChanged(float volume)
        {
            GameProfile.Config.soundVolume = volume;
            // The config is updated first because the AudioController call takes no argument.
            QMonoSingleton<AudioController>.I.SetSoundVolume();
        }

        void onPointerUp(UnityEngine.EventSystems.PointerEventData obj)
        {

        }

        /// <summary>
        /// 调节音乐大小
        /// </summary>
        /// <param name="volume"></param>
        private void onMusicChanged(float volume)
        {
            GameProfile.Config.musicVolume = volume;
            QMonoSingleton<AudioController>.I.SetMusicVolume();

        }




    }
}
