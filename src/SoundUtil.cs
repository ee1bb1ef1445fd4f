/*
 * Static sound calls keyed by name that need no instance; both bodies are empty, so calling them
 * has no effect.
 */
using UnityEngine;

public class SoundUtil
{
	public static void Play(string name)
	{
	}

	public static void Stop(string name)
	{
	}
}
