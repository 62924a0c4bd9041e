/*
 * Tests the game's library parts on their own, with no scene loaded. It covers SimpleParticle
 * driven through Host frames, the IsFinished extension on AudioSource, and SoundVolume.Reset. Each
 * test builds its own objects, and the output test swaps Console.Out to read what Debug.Assert
 * prints.
 */
using System;
using System.IO;
using ELDETEC.Audio;
using UnityEngine;
using Xunit;

// Tests share static state (singletons, the team table, the host), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LibraryTests {
	[Fact]
	public void SimpleParticleDriftsGrowsFadesAndSwitchesOff() {
		GameObject go = new GameObject("particle");
		SimpleParticle particle = go.AddComponent<SimpleParticle>();
		CanvasGroup group = go.GetComponent<CanvasGroup>();
		particle.Init(null, 0.5f, new Vector3(60.0f, 0.0f, 0.0f), -1.0f, 1.0f, 1.0f, 0.99f);
		Host.Frame();
		Assert.True(go.transform.localPosition.x > 0.0f);
		Assert.True(go.transform.localScale.x > 1.0f);
		Assert.True(group.alpha < 1.0f);
		// Thirty-one frames in all, about 0.52 s of game time at 1/60 s a frame.
		for(int i = 0; i < 30; ++ i) Host.Frame();
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void SimpleParticleReportsDampingOutsideRange() {
		GameObject go = new GameObject("particle");
		SimpleParticle particle = go.AddComponent<SimpleParticle>();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The stub's Debug.Assert writes to Console.Out, so a failed check shows up in this
		// writer.
		Console.SetOut(output);
		particle.Init(null, 1.0f, Vector3.zero, 0.0f, 1.0f, 0.0f, 0.99f);
		Assert.DoesNotContain("Assertion failed", output.ToString());
		particle.Init(null, 1.0f, Vector3.zero, 0.0f, 1.0f, 0.0f, 1.5f);
		Console.SetOut(console);
		Assert.Contains("Assertion failed", output.ToString());
	}

	[Fact]
	public void AudioIsFinishedOnlyWhenStoppedAtStart() {
		AudioSource audio = new GameObject("audio").AddComponent<AudioSource>();
		// A new source that is not playing and is at time 0 counts as finished; a time past 0, or
		// playing, makes it not finished.
		Assert.True(audio.IsFinished());
		audio.time = 1.5f;
		Assert.False(audio.IsFinished());
		audio.isPlaying = true;
		audio.time = 0.0f;
		Assert.False(audio.IsFinished());
	}

	[Fact]
	public void SoundVolumeResetRestoresDefaults() {
		SoundVolume volume = new SoundVolume();
		volume.bgm = 0.2f;
		volume.se = 0.0f;
		volume.mute = true;
		volume.Reset();
		Assert.Equal(1.0f, volume.bgm);
		Assert.Equal(1.0f, volume.se);
		Assert.False(volume.mute);
	}
}
