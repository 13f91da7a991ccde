/*
 * On every enable, sets the renderer's main texture to a random entry of TextureList. The list
 * must not be empty, since Random.Range(0, 0) returns 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureChange : MonoBehaviour {
	public List<Texture> TextureList = new List<Texture>();
	void OnEnable () {
		
		GetComponent<Renderer> ().material.SetTexture ("_MainTex",TextureList[Random.Range (0, TextureList.Count)]);
	}
	
}
