/*
 * Declares the TAssetBundles type, which has no members.
 */
using UnityEngine;

namespace FENDEZA
{
	public class TAssetBundles
	{
	}
}
