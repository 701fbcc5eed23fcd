/*
 * On start, hands its own transform to TShader.SetPrefabShader.
 */
using UnityEngine;

#pragma warning disable 0649

namespace FENDEZA
{
    public class EditorResetShader : MonoBehaviour
	{	
		void Start ()
		{
			TShader.SetPrefabShader(transform);
		}	
	}
}
