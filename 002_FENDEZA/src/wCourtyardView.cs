/*
 * Drives the courtyard scene. Init looks up each touchable prop and its Animator by child name,
 * then numbers the crop plots under Go_CropLand from 1 in child order. Touch dispatches a hit
 * object by its name, either playing that prop's action animation or harvesting a plot. SetCrop,
 * PlantCrop and HarvestCrop redraw one plot from the crop record in GameProfile, keyed by the same
 * plot number as a string. SetFirstOpen prepares the intro and PlayFirstAnim starts it, along with
 * the menu and crop windows' intros. FirstAnimEnd then clears the static firstOpen flag, which
 * wCrop checks before preparing its own intro.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wCourtyardView : View
    {
        //触碰的场景物品
        Animator Ani_Touch;
        //船
        Transform Go_Boat;
        Animator Ani_Boat;
        //秋千
        Transform Go_Swing;
        Animator Ani_Swing;
        //荷叶 
        Transform Go_LotusLeaf;
        Animator Ani_LotusLeaf;
        //日晒屏风
        Transform Go_Bathing;
        Animator Ani_Bathing;
        //摇铃铎
        Transform Go_Watering;
        Animator Ani_Watering;
        //小狗
        Transform Go_Jump;
        Animator Ani_Jump;
        //初次打开
        public static bool firstOpen = true;
        Transform Go_First;
        //耕地格子
        Transform Go_CropLand;
        //记录耕地
        Dictionary<string, GameObject> landDic = new Dictionary<string, GameObject>();
        #region Public
        string animationName = "";
        public wCourtyardView() { }

        public override void Init(GameObject view)
        {
            base.Init(view);
            // Find returns null for a missing child, and the GetComponent call on the next line
            // would then throw, so the prefab must contain each of these names.
            Go_Boat = _view.transform.Find("Go_Boat");
            Ani_Boat = Go_Boat.GetComponent<Animator>();
            Go_Swing = _view.transform.Find("Go_Swing");
            Ani_Swing = Go_Swing.GetComponent<Animator>();
            Go_LotusLeaf = _view.transform.Find("Go_LotusLeaf");
            Ani_LotusLeaf = Go_LotusLeaf.GetComponent<Animator>();
            Go_Bathing = _view.transform.Find("Go_Bathing");
            Ani_Bathing = Go_Bathing.GetComponent<Animator>();
            Go_Watering = _view.transform.Find("Go_Watering");
            Ani_Watering = Go_Watering.GetComponent<Animator>();
            Go_Jump = _view.transform.Find("Go_Jump");
            Ani_Jump = Go_Jump.GetComponent<Animator>();
            Go_First = _view.transform.Find("Go_First");
            Go_CropLand = _view.transform.Find("Go_CropLand");
            InitCourtyard();
        }

        void InitCourtyard()
        {
            InitLand();
        }
        //初始化耕地
        void InitLand()
        {
            int index = 1;
            // Clearing first lets Init run again without Add throwing on keys that already exist.
            landDic.Clear();
            // Children are numbered in hierarchy order, so the first child becomes key "1"; this
            // matches the GetSiblingIndex()+1 used in Touch as long as every child of Go_CropLand
            // is a plot.
            foreach (Transform land in Go_CropLand.transform)
            {
                landDic.Add(index.ToString(), land.gameObject);
                index++;
            }
        }
        //触碰效果总判断
        public void Touch(GameObject Go)
        {
            // Dispatch goes by GameObject name, so a renamed prop falls through every case and its
            // taps do nothing, as do taps on Go_Gate.
            switch (Go.name)
            {
                case "Go_Boat":
                    // The state name comes from the Animator's object name: "Go_Boat" split on '_'
                    // gives "Boat", so the state is "Boat_Action". The boat sound plays only when
                    // SwitchActionAnim returns true.
                    if (TAnim.SwitchActionAnim(Ani_Boat, false, Ani_Boat.name.Split('_')[1] + "_Action"))
                        QMonoSingleton<AudioController>.I.PlayEffect("Boat.mp3");
                    break;
                case "Go_Swing":
                    TAnim.SwitchActionAnim(Ani_Swing, false, Ani_Swing.name.Split('_')[1] + "_Action");
                    break;
                case "Go_LotusLeaf":
                    TAnim.SwitchActionAnim(Ani_LotusLeaf, false, Ani_LotusLeaf.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Bathing":
                    TAnim.SwitchActionAnim(Ani_Bathing, false, Ani_Bathing.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Watering":
                    TAnim.SwitchActionAnim(Ani_Watering, false, Ani_Watering.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Jump":
                    TAnim.SwitchActionAnim(Ani_Jump, false, Ani_Jump.name.Split('_')[1] + "_Action");
                    break;
                case "Go_Gate":
                    break;
                case "Go_First":
                    PlayFirstAnim();
                    break;
                case "Crop":
                    //收获农作物
                    int index = Go.transform.GetSiblingIndex() + 1;
                    // The plot number is the tapped object's sibling index plus one, so the third
                    // child of Go_CropLand is plot 3, the same key that InitLand gave it.
                    Plant.HarvestCrop(index);
                    break;
            }
        }



        #endregion
        #region Private
        /// <summary>
        /// Fires the Switch trigger on Ani_Touch. When canRepeat is false and layer 0 is already in
        /// the "&lt;name&gt;_Action" state, it returns early so that a running action is not
        /// restarted.
        /// </summary>
        void SetTrigger(bool canRepeat)
        {
            AnimatorStateInfo animatorInfo = Ani_Touch.GetCurrentAnimatorStateInfo(0);
            animationName = Ani_Touch.name.Split('_')[1] + "_Action";
            if (!canRepeat && animatorInfo.IsName(animationName))
                return;
            Ani_Touch.SetTrigger("Switch");
        }

        void Gate()
        {
            WinState = WindowsState.Busy;
        }

        #region             初始化启动

        //设置开启视野
        public void SetFirstOpen()
        {
            // Only y changes: the camera and Go_First both move to a height of 26.39 and keep
            // their x and z.
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 26.39f, Camera.main.transform.localPosition.z);
            Go_First.localPosition = new Vector3(Go_First.localPosition.x, 26.39f, Go_First.localPosition.z);
            Go_First.gameObject.SetActive(true);

            // Registers FirstAnimEnd and CameraAnimEnd as "AnimEnd" callbacks at each clip's
            // length. The clips themselves start only in PlayFirstAnim.
            TAnim.SetAnimEndEvent(Go_First.GetComponent<Animation>(), FirstAnimEnd, Go_First.GetComponent<Animation>().clip.length, "AnimEnd");
            TAnim.SetAnimEndEvent(Camera.main.GetComponent<Animation>(), CameraAnimEnd, Camera.main.GetComponent<Animation>().clip.length, "AnimEnd");
        }

        //动画播放
        public void PlayFirstAnim()
        {
            // The window stays Busy until FirstAnimEnd sets it to Show. Meanwhile the camera,
            // Go_First, and the menu and crop windows' intro clips all start together.
            WinState = WindowsState.Busy;
            QMonoSingleton<AudioController>.I.PlayFirstMusic();
            Camera.main.GetComponent<Animation>().Play();
            Go_First.GetComponent<Animation>().Play();
            wMenu.PlayFirstAnim();
            wCrop.PlayFirstAnim();
        }
        #endregion

        #region             耕地控制
        public void SetCrop(int landIndex)
        {
            // Plot state comes from GameProfile.Profile.crop, keyed by the plot number string.
            // With no entry, the sprite, the mature group and the collider are all hidden. A
            // mature crop shows its remaining pieces and enables the collider so the plot can be
            // tapped. Otherwise the growth sprite for the current stage is shown.
            GameObject land = landDic[landIndex.ToString()];
            SpriteRenderer image = land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject mature = land.transform.Find("Mature").gameObject;
            GameObject seed = land.transform.Find("Seed").gameObject;
            BoxCollider boxCollider = land.GetComponent<BoxCollider>();

            // Every redraw clears the seed marker that PlantCrop turned on.
            seed.SetActive(false);

            if (!GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                image.color = new Color(1, 1, 1, 0);
                image.gameObject.SetActive(false);
                mature.SetActive(false);
                boxCollider.enabled = false;
            }
            else
            {
                Crop crop = GameProfile.Profile.crop[landIndex.ToString()];
                if (Plant.isMature(crop))
                {
                    mature.SetActive(true);
                    image.gameObject.SetActive(false);
                    boxCollider.enabled = true;
                    int times = crop.times;
                    // Mature children are matched against a countdown of 3, 2, 1, and a child
                    // shows when times is at least its number. For example, with times 2 the first
                    // child hides and the other two show, so the last pieces stay visible.
                    int index = 3;
                    foreach (Transform crops in mature.transform)
                    {
                        if (times >= index)
                        {
                            crops.gameObject.SetActive(true);
                        }
                        else
                        {
                            crops.gameObject.SetActive(false);
                        }
                        index--;
                    }
                }
                else
                {
                    mature.SetActive(false);
                    image.gameObject.SetActive(true);
                    boxCollider.enabled = false;
                    // The sprite name is the growth stage returned by Plant.GetCropState, loaded
                    // from a_crop.ab through TImage.
                    TImage.SetSprite(image, Plant.GetCropState(crop).ToString(), "a_crop.ab");
                }
            }
        }
        public void PlantCrop(int landIndex)
        {
            GameObject land = landDic[landIndex.ToString()];
            SpriteRenderer image = land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject mature = land.transform.Find("Mature").gameObject;
            GameObject seed = land.transform.Find("Seed").gameObject;
            BoxCollider boxCollider = land.GetComponent<BoxCollider>();

            // A newly planted plot shows only the seed and cannot be tapped until a later SetCrop
            // redraw.
            image.gameObject.SetActive(false);
            mature.gameObject.SetActive(false);
            seed.SetActive(true);
            boxCollider.enabled = false;
        }
        public void HarvestCrop(int landIndex)
        {
            GameObject land = landDic[landIndex.ToString()];
            GameObject mature = land.transform.Find("Mature").gameObject;
            BoxCollider boxCollider = land.GetComponent<BoxCollider>();
            List<GameObject> matures = new List<GameObject>();

            Debug.Log("收获");

            mature.gameObject.SetActive(true);
            foreach (Transform crops in mature.transform)
            {
                matures.Add(crops.gameObject);
            }
            Crop crop = GameProfile.Profile.crop[landIndex.ToString()];
            // Picks the first piece that is still visible, mirroring SetCrop. Times 3 gives
            // matures[0] and "Crop1", times 2 gives matures[1] and "Crop2", and times 1 gives
            // matures[2] and "Crop3"; times must stay within 1 to 3 for the index to exist.
            int action = 3 - crop.times;
            string cropname = "Crop" + (action + 1).ToString();

            // Only the last piece waits for its animation to end and then calls HarvestEnd, which
            // redraws the plot through Plant.SetCrop; earlier pieces just play their action.
            if (crop.times == 1)
            {
                TAnim.SwitchActionAnim(matures[action].GetComponent<Animator>(), false, cropname + "_Action", cropname + "_Action", () =>
                {
                    HarvestEnd(landIndex);
                }, "AnimEnd");
            }
            else
            {
                TAnim.SwitchActionAnim(matures[action].GetComponent<Animator>(), false, cropname + "_Action");
            }
        }
        void HarvestEnd(int landIndex)
        {
            Plant.SetCrop(landIndex);
        }
        #endregion

        //初始化结束
        void FirstAnimEnd()
        {
            // Clearing firstOpen and setting isStarted mark the intro as done, and Show ends the
            // Busy state that PlayFirstAnim set.
            Go_First.gameObject.SetActive(false);
            firstOpen = false;
            QMonoSingleton<GameController>.I.isStarted = true;
            WinState = WindowsState.Show;
        }
        //摄像机动画结束
        void CameraAnimEnd()
        {
            //播放背景音乐
            QMonoSingleton<AudioController>.I.PlayBGM();
        }

        #endregion
    }
}
