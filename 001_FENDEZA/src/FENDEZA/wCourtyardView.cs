/*
 * Runs the courtyard scene: it taps scenery to play animations, runs the first-launch intro, and
 * shows the state of each crop plot. Init caches each animated scene object with its Animator,
 * plus the intro object and the crop-land parent, then numbers the plots from 1 in landDic. Touch
 * dispatches on the tapped object's name to an animation switch, the intro, or a harvest. SetCrop,
 * PlantCrop and HarvestCrop show one plot using the crop stored in GameProfile.Profile.crop under
 * the same plot-number string. SetFirstOpen must run before PlayFirstAnim so the end callbacks
 * exist, and FirstAnimEnd clears the shared firstOpen flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wCourtyardView : View
    {
        private Transform Go_Boat;
        private Animator Ani_Boat;
        private Transform Go_Swing;
        private Animator Ani_Swing;
        private Transform Go_LotusLeaf;
        private Animator Ani_LotusLeaf;
        private Transform Go_Bathing;
        private Animator Ani_Bathing;
        private Transform Go_Watering;
        private Animator Ani_Watering;
        private Transform Go_Jump;
        private Animator Ani_Jump;
        private Transform Go_First;
        private Transform Go_CropLand;

        private Animator Ani_Touch;
        /// <summary>
        /// Static, so every instance shares it; wCrop.OnShow reads it, and FirstAnimEnd sets it to
        /// false once the intro has finished.
        /// </summary>
        public static bool firstOpen = true;

        /// <summary>
        /// Maps the plot-number strings "1", "2", … to the children of Go_CropLand in child order;
        /// the crop profile uses the same keys.
        /// </summary>
        private Dictionary<string, GameObject> landDic = new Dictionary<string, GameObject>();
        private string animationName = "";


        public override void Init(GameObject view)
        {
            base.Init(view);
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

        /// <summary>
        /// 初始化庭院
        /// </summary>
        private void InitCourtyard()
        {
            InitLand();
        }

        private void InitLand()
        {
            // Starting at 1 makes the keys match the one-based landIndex that SetCrop, PlantCrop
            // and HarvestCrop convert with ToString.
            int IndexCounter = 1;
            // Dictionary.Add throws on a duplicate key, so clearing first lets a repeated Init
            // rebuild the map without failing.
            landDic.Clear();
            foreach (Transform land in Go_CropLand.transform)
            {
                landDic.Add(IndexCounter.ToString(), land.gameObject);
                IndexCounter++;
            }
        }

        public void Touch(GameObject Go)
        {
            switch (Go.name)
            {
                case "Go_Boat":
                    // The state name comes from the Animator's object name: "Go_Boat" splits on
                    // '_' to "Boat", giving "Boat_Action". The sound plays only when
                    // SwitchActionAnim returns true.
                    if(TAnim.SwitchActionAnim(Ani_Boat, false, Ani_Boat.name.Split('_')[1]+"_Action"))
                    {
                        AudioController.I.PlayEffect("Boat.mp3", null);
                    }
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
                // The gate is recognised but does nothing on tap.
                case "Go_Gate":
                    break;
                case "Go_First":
                    PlayFirstAnim();
                    break;
                // Converts the zero-based sibling index to the one-based plot number; for example,
                // a tapped crop at index 2 harvests plot 3.
                case "Crop":
                    Plant.HarvestCrop(Go.transform.GetSiblingIndex() + 1);
                    break;
            }
        }

        private void SetTrigger(bool canRepeat)
        {
            AnimatorStateInfo info = Ani_Touch.GetCurrentAnimatorStateInfo(0);
            animationName = Ani_Touch.name.Split('_')[1] + "_Action";
            if (!canRepeat && info.IsName(animationName))
                return;
            Ani_Touch.SetTrigger("Switch");
        }

        private void Gate()
        {
            WinState = WindowsState.Busy;
        }

        /// <summary>
        /// Moves the main camera and the intro object to height 26.39. It then registers
        /// FirstAnimEnd and CameraAnimEnd with TAnim, timed to each clip's length, so both fire
        /// when PlayFirstAnim later plays the clips.
        /// </summary>
        public void SetFirstOpen()
        {
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 26.39f, Camera.main.transform.localPosition.z);
            Go_First.localPosition = new Vector3(Go_First.localPosition.x, 26.39f, Go_First.localPosition.z);
            Go_First.gameObject.SetActive(true);
            TAnim.SetAnimEndEvent(Go_First.GetComponent<Animation>(), FirstAnimEnd, Go_First.GetComponent<Animation>().clip.length, "AnimEnd");
            TAnim.SetAnimEndEvent(Camera.main.GetComponent<Animation>(), CameraAnimEnd, Camera.main.GetComponent<Animation>().clip.length, "AnimEnd");
        }

        public void PlayFirstAnim()
        {
            // The view stays Busy for the whole intro; FirstAnimEnd switches it back to Show.
            WinState = WindowsState.Busy;
            AudioController.I.PlayFirstMusic();
            Camera.main.GetComponent<Animation>().Play();
            Go_First.GetComponent<Animation>().Play();
            // Starts the menu and crop windows' intro animations at the same moment as the camera
            // and intro object.
            wMenu.PlayFirstAnim();
            wCrop.PlayFirstAnim();
        }

        /// <summary>
        /// Renders one plot from the profile in one of three cases. With no crop, the image and
        /// mature roots are hidden and the collider is off. A mature crop shows its remaining
        /// stages. A growing crop shows a sprite named by Plant.GetCropState, loaded from
        /// "a_crop.ab". The seed object is hidden in every case.
        /// </summary>
        public void SetCrop(int landIndex)
        {
            GameObject land = landDic[landIndex.ToString()];
            SpriteRenderer spriteRenderer = land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject MatureRoot = land.transform.Find("Mature").gameObject;
            GameObject seedObj = land.transform.Find("Seed").gameObject;
            BoxCollider col = land.GetComponent<BoxCollider>();
            seedObj.SetActive(false);
            if (!GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
                spriteRenderer.gameObject.SetActive(false);
                MatureRoot.SetActive(false);
                col.enabled = false;
            } else
            {
                Crop crop = GameProfile.Profile.crop[landIndex.ToString()];
                if (Plant.isMature(crop))
                {
                    MatureRoot.SetActive(true);
                    spriteRenderer.gameObject.SetActive(false);
                    // Only the mature case enables the collider, so only a mature plot can be hit
                    // by a tap and reach the "Crop" branch of Touch.
                    col.enabled = true;
                    int times = crop.times;
                    // switchTime counts down 3, 2, 1 across the stage children, so child 0 needs
                    // times ≥ 3, child 1 needs ≥ 2 and child 2 needs ≥ 1. For example, with times
                    // = 2, child 0 is hidden and children 1 and 2 are shown.
                    int switchTime = 3;
                    foreach (Transform stage in MatureRoot.transform)
                    {
                        if (times >= switchTime)
                        {
                            stage.gameObject.SetActive(true);
                        }
                        else
                        {
                            stage.gameObject.SetActive(false);
                        }
                        switchTime--;
                    }
                } else
                {
                    MatureRoot.SetActive(false);
                    spriteRenderer.gameObject.SetActive(true);
                    col.enabled = false;
                    TImage.SetSprite(spriteRenderer, Plant.GetCropState(crop).ToString(), "a_crop.ab");
                }
            }
        }

        /// <summary>
        /// Shows only the seed object for a freshly planted plot and keeps the collider off; it
        /// does not read the profile.
        /// </summary>
        public void PlantCrop(int landIndex)
        {
            GameObject land = landDic[landIndex.ToString()];
            SpriteRenderer spriteRenderer = land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject MatureRoot = land.transform.Find("Mature").gameObject;
            GameObject seedObj = land.transform.Find("Seed").gameObject;
            BoxCollider col = land.GetComponent<BoxCollider>();
            spriteRenderer.gameObject.SetActive(false);
            MatureRoot.gameObject.SetActive(false);
            seedObj.gameObject.SetActive(true);
            col.enabled = false;
        }

        /// <summary>
        /// Picks the stage to animate from the remaining harvest count. With count = 3 − times,
        /// times = 3 animates child 0 with "Crop1_Action", and times = 1 animates child 2 with
        /// "Crop3_Action". These are the same children SetCrop hides first.
        /// </summary>
        public void HarvestCrop(int landIndex)
        {
            GameObject land = landDic[landIndex.ToString()];
            GameObject MatureRoot = land.transform.Find("Mature").gameObject;
            BoxCollider col = land.GetComponent<BoxCollider>();

            List<GameObject> MatureStates = new List<GameObject>();
            Debug.Log("收获");
            // The mature root is activated so the animated stage is visible even if it had been
            // hidden.
            MatureRoot.gameObject.SetActive(true);
            foreach (Transform state in MatureRoot.transform)
            {
                MatureStates.Add(state.gameObject);
            }
            Crop crop = GameProfile.Profile.crop[landIndex.ToString()];
            int count = 3 - crop.times;
            string animName = "Crop" + (count + 1).ToString();
            // Only the final harvest (times == 1) passes an end callback, so only that one
            // re-renders the plot through HarvestEnd when the animation finishes.
            if (crop.times == 1)
            {
                TAnim.SwitchActionAnim(MatureStates[count].GetComponent<Animator>(), false, animName + "_Action",
                    animName + "_Action", () => { HarvestEnd(landIndex); }, "AnimEnd");
            } else
            {
                TAnim.SwitchActionAnim(MatureStates[count].GetComponent<Animator>(), false, animName + "_Action");
            }
        }

        private void HarvestEnd(int landIndex)
        {
            // Re-renders the plot through Plant.SetCrop once the last harvest animation ends.
            Plant.SetCrop(landIndex);
        }

        /// <summary>
        /// Hides the intro object, lets later shows skip the intro, marks the game as started and
        /// makes the view interactive again.
        /// </summary>
        private void FirstAnimEnd()
        {
            Go_First.gameObject.SetActive(false);
            firstOpen = false;
            GameController.I.isStarted = true;
            WinState = WindowsState.Show;
        }

        private void CameraAnimEnd()
        {
            // Switches to the background music once the camera move ends; PlayFirstMusic was
            // started when the intro began.
            AudioController.I.PlayBGM();
        }
    }
}
