// Test helpers: a new play session on the example's scenes, with a temporary save folder, and
// ways to press keys and step frames. The engine keeps one world, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlatformerTests;

using Assert = Xunit.Assert;

public abstract class Game : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "platformer-tests-" + Guid.NewGuid().ToString("N"));

	protected Game()
	{
		Directory.CreateDirectory(dataPath);
		Scenes.Register(dataPath);
	}

	public void Dispose()
	{
		Directory.Delete(dataPath, true);
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) StandIn.Step();
	}

	/// <summary>Steps frames until the condition holds, at most max of them.</summary>
	protected static void Until(Func<bool> condition, int max)
	{
		for (int i = 0; i < max && !condition(); i++) StandIn.Step();
		Assert.True(condition());
	}

	protected static void Tap(KeyCode key)
	{
		StandIn.Press(key);
		StandIn.Step();
		StandIn.Release(key);
		StandIn.Step();
	}

	protected static void Hold(KeyCode key, int frames)
	{
		StandIn.Press(key);
		Frames(frames);
		StandIn.Release(key);
		StandIn.Step();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static int Count(string name) { return System.Linq.Enumerable.Count(StandIn.Objects, go => go.name == name); }
	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>The gameplay scene, once the loading screen has uncovered level 1.</summary>
	protected static void Play()
	{
		StandIn.Load(Scenes.Gameplay);
		Frames(100);
	}

	protected static GameObject Player { get { return Find("Player"); } }
	protected static PlayerBehaviour Behaviour { get { return Player.GetComponent<PlayerBehaviour>(); } }
	protected static PlayerStatus Status { get { return Player.GetComponent<PlayerStatus>(); } }

	protected static void NoErrors()
	{
		Assert.DoesNotContain(StandIn.Log, line => line.StartsWith("Error: Exception"));
	}
}
