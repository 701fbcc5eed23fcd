/*
 * Sound settings presenter: refreshing copies the stored volumes into the sliders, and exiting
 * saves the config; the other hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wSound : Presenter<wSoundView>
    {
        public wSound()
        {
        }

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
            GameProfile.SaveConfig();
        }
        public override void OnHide()
        {
            
        }
        public override void OnRefresh()
        {
            // Uses the static view, so BindView must have run first.
            _view.SetSlider();
        }
        public override void OnShow()
        {
            
        }
        public override void OnUpdate()
        {
            
        }
    }
}
