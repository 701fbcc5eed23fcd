/*
 * House scene view. Init looks up each interactive prop by child name, caching Animators for
 * animated props and SpriteRenderers for toggled ones. Touch, which wHouse calls for single taps,
 * dispatches on the hit object's name to play the prop's action state or flip a sprite's
 * visibility. DoubleTouch moves a tapped object and its whole subtree between the House and
 * HouseOverview layers.
 */
using FENDEZA;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


namespace FENDEZA
{
    public class wHouseView : View
    {
        //相框
        Transform Go_Photo;
        Animator Ani_Photo;
        //电话
        Transform Go_Audio;
        Animator Ani_Audio;
        //榻榻米
        Transform Go_Chair;
        Animator Ani_Chair;
        //床
        Transform Go_Sleep;
        Animator Ani_Sleep;
        //扫把
        Transform Go_Sweep;
        Animator Ani_Sweep;
        //书桌
        Transform Go_Write;
        Animator Ani_Write;
        //抽屉
        Transform Go_Drawer;
        SpriteRenderer Sr_Drawer;
        //柜子
        Transform Go_Cupboard;
        SpriteRenderer Sr_Cupboard;
        //书
        Transform Go_Book;
        SpriteRenderer Sr_Book;
        public wHouseView() { }

        public override void Init(GameObject view)
        {
            base.Init(view);
            // Each name must exist under the view root; a missing one leaves Find returning null,
            // and the GetComponent call then throws.
            Go_Photo = _view.transform.Find("Go_Photo");
            Ani_Photo = Go_Photo.GetComponent<Animator>();
            Go_Audio = _view.transform.Find("Go_Audio");
            Ani_Audio = Go_Audio.GetComponent<Animator>();
            Go_Chair = _view.transform.Find("Go_Chair");
            Ani_Chair = Go_Chair.GetComponent<Animator>();
            Go_Sleep = _view.transform.Find("Go_Sleep");
            Ani_Sleep = Go_Sleep.GetComponent<Animator>();
            Go_Sweep = _view.transform.Find("Go_Sweep");
            Ani_Sweep = Go_Sweep.GetComponent<Animator>();
            Go_Write = _view.transform.Find("Go_Write");
            Ani_Write = Go_Write.GetComponent<Animator>();
            Go_Drawer = _view.transform.Find("Go_Drawer");
            Sr_Drawer = Go_Drawer.GetComponent<SpriteRenderer>();
            Go_Cupboard = _view.transform.Find("Go_Cupboard");
            Sr_Cupboard = Go_Cupboard.GetComponent<SpriteRenderer>();
            Go_Book = _view.transform.Find("Go_Book");
            Sr_Book = Go_Book.GetComponent<SpriteRenderer>();
        }

        public void Touch(GameObject obj)
        {
            // Names not listed are ignored. The action state is built from the Animator's object
            // name, so "Go_Photo" gives "Photo_Action".
            switch (obj.name)
            {
                case "Go_Photo":
                    TAnim.SwitchActionAnim(Ani_Photo, false, Ani_Photo.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Audio":
                    TAnim.SwitchActionAnim(Ani_Audio, false, Ani_Audio.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Chair":
                    TAnim.SwitchActionAnim(Ani_Chair, false, Ani_Chair.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Sleep":
                    TAnim.SwitchActionAnim(Ani_Sleep, false, Ani_Sleep.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Sweep":
                    TAnim.SwitchActionAnim(Ani_Sweep, false, Ani_Sweep.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Write":
                    TAnim.SwitchActionAnim(Ani_Write, false, Ani_Write.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Drawer":
                    SpriteStateSwitch(Sr_Drawer);
                    break;
                case "Go_Cupboard":
                    SpriteStateSwitch(Sr_Cupboard);
                    break;
                case "Go_Book":
                    SpriteStateSwitch(Sr_Book);
                    break;
            }
        }

        void SpriteStateSwitch(SpriteRenderer sr)
        {
            // Toggling enabled hides or shows only the sprite; the object and any collider on it
            // stay active, so the next tap flips it back.
            sr.enabled = !sr.enabled;
        }

        public void DoubleTouch(GameObject obj)
        {
            // The layer flips both ways, so a second double tap undoes the first; an object on any
            // other layer is left alone.
            if (obj.layer == (int)UnityLayer.House)
            {
                // Passing true includes inactive descendants as well as the object itself, so the
                // whole subtree changes layer together.
                foreach (Transform item in obj.GetComponentsInChildren<Transform>(true))
                {
                    item.gameObject.layer = (int)UnityLayer.HouseOverview;
                }
            }
            else if (obj.layer == (int)UnityLayer.HouseOverview)
            {
                foreach (Transform item in obj.GetComponentsInChildren<Transform>(true))
                {
                    item.gameObject.layer = (int)UnityLayer.House;
                }
            }
        }
    }
}
