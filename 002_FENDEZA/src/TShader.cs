/*
 * Walks a transform hierarchy and reassigns each material's shader to the one Shader.Find returns
 * for the same name.
 */
using UnityEngine;

namespace FENDEZA
{
    public class TShader
    {
        /// <summary>
        /// 修复Prefab中的Shader材质和路径问题
        /// </summary>
        /// <param name="t">预制体Obj</param>
        public static void SetPrefabShader(Transform t)
        {
            // sharedMaterials are the material assets themselves, so the change reaches every
            // renderer using them; empty slots are skipped.
            if (t.GetComponent<Renderer>() != null)
            {
                var materials = t.GetComponent<Renderer>().sharedMaterials;
                foreach (var material in materials)
                    if (material != null)
                        material.shader = GetCheckShader(material.shader.name);
            }
            // Recurses into every child, covering the whole subtree.
            foreach (Transform v in t)
            {
                SetPrefabShader(v);
            }
        }

        public static Shader GetCheckShader(string name)
        {
            return Shader.Find(name);
        }
    }
}
