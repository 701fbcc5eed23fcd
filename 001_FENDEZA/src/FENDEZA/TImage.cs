/*
 * Sets sprites on UGUI Images and SpriteRenderers from AssetBundles held by ABManager. The atlas
 * and SpriteRenderer overloads cache each bundle reference in _abDic by bundle name.
 * LoadAndSetSprite instead loads its bundle, takes the sprite and unloads the bundle again without
 * caching it.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace FENDEZA
{
    public class TImage
    {
        /// <summary>
        /// Maps bundle name to bundle. It is filled on first use and never cleared by this class.
        /// </summary>
        public static Dictionary<string, AssetBundle> _abDic = new Dictionary<string, AssetBundle>();


        /// <summary>
        /// ugui设置sprite的方法
        /// </summary>
        public static void SetSprite(Image image, Sprite sprite, float alpha = 1f)
        {
            image.sprite = sprite;
            // Simple type with SetNativeSize sizes the Image to the sprite's own pixel size. The
            // tint stays white, so only alpha changes the look.
            image.type = Image.Type.Simple;
            image.SetNativeSize();
            image.color = new Color(1, 1, 1, alpha);
        }

        public static void SetSprite(Image image, string imageName, string atlasName, float alpha = 1f)
        {
            AssetBundle ab;
            // Example: atlasName "Icons" gives "a_icons.ab".
            string abName = "a_" + atlasName.ToLower() + ".ab";
            if (_abDic.ContainsKey(abName) == false)
            {
                ab = ABManager.LoadedAssetBundle[abName];
                _abDic.Add(abName, ab);
            }
            else
            {
                ab = _abDic[abName];
            }
            Sprite sp = ab.LoadAsset<Sprite>(imageName);
            SetSprite(image, sp, alpha);
        }

        public static void SetSprite(SpriteRenderer image, string imageName, string abName)
        {
            // Here abName is used exactly as passed, with no prefix, suffix or lowercasing.
            AssetBundle ab;
            if (_abDic.ContainsKey(abName) == false)
            {
                ab = ABManager.LoadedAssetBundle[abName];
                _abDic.Add(abName, ab);
            }
            else
            {
                ab = _abDic[abName];
            }
            Sprite sp = ab.LoadAsset<Sprite>(imageName);
            image.sprite = sp;
            image.color = new Color(1, 1, 1,  1);
        }

        public static void LoadAndSetSprite(Image image, string imageName, string abName, float alpha = 1f)
        {
            AssetBundle ab;
            // Example: abName "Bg" gives "t2d_bg.ab".
            string _abName = "t2d_" + abName.ToLower() + ".ab";
            List<string> abNames = new List<string>();
            abNames.Add(_abName);
            ABManager.LoadAssetBundles(abNames);
            ab = ABManager.LoadedAssetBundle[_abName];
            Sprite sp = ab.LoadAsset<Sprite>(imageName);
            SetSprite(image, sp, alpha);
            ABManager.UnLoadAB(_abName);
        }


        public static void ResetSprite(Image image)
        {
            // Alpha 0 makes the emptied Image invisible.
            image.sprite = null;
            image.type = Image.Type.Simple;
            image.SetNativeSize();
            image.color = new Color(1, 1, 1, 0f);
        }
    }
}
