/*
 * Serializable settings for one named sound: clip, volume, pitch, and a runtime AudioSource kept
 * out of the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;


[System.Serializable]
public class SoundsScript	{

    public AudioClip clip;

	//Name for Sounds
	public string name;

	[Range(0f,1f)]
	public float volume;
	[Range(0.1f,3f)]
	public float pitch;
	[HideInInspector]
	public AudioSource source;
}
