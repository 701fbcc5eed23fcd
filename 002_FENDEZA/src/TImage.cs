/*
 * Sets sprites on UI Images and SpriteRenderers, taking them by name from asset bundles. Bundles
 * fetched from ABManager.LoadedAssetBundle are cached in _abDic, so later calls for the same name
 * skip that lookup. LoadAndSetSprite instead asks ABManager to load its bundle, takes the sprite
 * and then calls UnLoadAB(name, false).
 */
using FENDEZA;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace FENDEZA
{
	public class TImage
	{
		//设置图片显示
		public static void SetSprite(Image image, Sprite sprite, float alpha = 1)
		{
			image.sprite = sprite;

			//用于处理Sprite Mode是Sliced时
			image.type = Image.Type.Simple;
			image.SetNativeSize ();
			// The colour is white, so only alpha changes the look; for example, alpha 0.5 shows
			// the sprite at half opacity.
			image.color = new Color (1, 1, 1, alpha);
		}

		//设置图片显示 image中AB的图名
		public static void SetSprite(Image image, string imageName,string atlasName, float alpha = 1)
		{
		
			AssetBundle ab;
			Sprite sprite;
			// The bundle name is built from the atlas name, so atlas "Icons" gives "a_icons.ab".
			// The SpriteRenderer overload uses its abName exactly as given.
			string abName = "a_" + atlasName.ToLower () + ".ab";

			if (!_abDic.ContainsKey (abName)) {
				ab = ABManager.LoadedAssetBundle[abName];
				_abDic.Add (abName, ab);
			}
			else
				ab = _abDic [abName];

			sprite = ab.LoadAsset<Sprite>(imageName);
			SetSprite (image, sprite, alpha);
		}


		//设置图片显示 image中AB的图名
		public static void SetSprite(SpriteRenderer image,string imageName,string abName)
		{
			AssetBundle ab;
			if (!_abDic.ContainsKey (abName)) {
				ab = ABManager.LoadedAssetBundle[abName];
				_abDic.Add (abName, ab);
			}
			else
				ab = _abDic [abName];

			Sprite sprite = ab.LoadAsset<Sprite> (imageName);

			image.sprite = sprite;
			image.color = new Color (1, 1, 1, 1);
		}


		//设置图片显示
		public static void LoadAndSetSprite(Image image, string imageName,string abName, float alpha = 1)
		{
			AssetBundle ab;
			string new_abName = "t2d_" + abName.ToLower () + ".ab";
			Sprite sprite;
			List<string> abNameList = new List<string>() { new_abName };
			ABManager.LoadAssetBundles (abNameList, null);
			ab = ABManager.LoadedAssetBundle[new_abName];

			sprite = ab.LoadAsset<Sprite>(imageName);
			SetSprite (image, sprite, alpha);
			ABManager.UnLoadAB (new_abName, false);
		}

		//删除图片
		public static void ResetSprite(Image image)
		{
			image.sprite = null;
			image.type = Image.Type.Simple;
			image.SetNativeSize();
			// Alpha 0 hides the now empty image.
			image.color = new Color (1, 1, 1, 0);
		}

		//缓存已加载的ab包，不重复加载ab包，提高效率
		public static Dictionary<string,AssetBundle> _abDic =new Dictionary<string, AssetBundle>();
	}
}
