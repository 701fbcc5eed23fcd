/*
 * Subscribes to Unity's atlasRequested event while the component exists and unsubscribes on
 * destroy. The handler does not call the supplied action, so it supplies no atlas.
 */
using UnityEngine;
using UnityEngine.U2D;
using System;

namespace FENDEZA
{
    public class SpriteAtlasManager : MonoBehaviour
    {
        void Awake()
        {
            UnityEngine.U2D.SpriteAtlasManager.atlasRequested += OnAtlasRequested;
        }

        void OnDestroy()
        {
            UnityEngine.U2D.SpriteAtlasManager.atlasRequested -= OnAtlasRequested;
        }

        private void OnAtlasRequested(string tag, Action<SpriteAtlas> action)
        {
           
        }

    }
}
