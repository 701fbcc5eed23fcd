/*
 * Sets sortingOrder on every Renderer of this object and all its descendants to _layer, once on
 * Start and again whenever Layer is assigned. Children added later keep their own order until
 * Layer is set again.
 */
using UnityEngine;

namespace Origami.RenvoRo.Effect
{
    public class RendererLayer : MonoBehaviour
    {
        public int _layer = 0;

        public int Layer
        {
            set { _layer = value; SetLayer(); }
            get { return _layer; }
        }

        void SetLayer()
        {
            LoopChild(transform);
        }

        void LoopChild(Transform t)
        {
            Renderer[] cs = t.GetComponents<Renderer>();
            foreach (Renderer c in cs)
                c.sortingOrder = _layer;

            for (int i = 0; i < t.childCount; i++)
            {
                LoopChild(t.GetChild(i));
            }
        }

        void Start()
        {
            SetLayer();
        }
    }
}
