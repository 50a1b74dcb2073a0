using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs a scene on typed commands; an Action among the steps runs between two commands.
public class Play : TextReader {
	Queue<object> steps;

	Play(object[] steps) {
		this.steps = new Queue<object>(steps);
	}

	// an Action runs between two commands; a Func<bool> runs frames until it is true
	public override string ReadLine() {
		for (int frames = 0; steps.Count > 0 && !(steps.Peek() is string); ) {
			if (steps.Peek() is Action a) {
				steps.Dequeue();
				a();
			} else if (((Func<bool>)steps.Peek())()) {
				steps.Dequeue();
			} else if (++frames > 900) {
				throw new TimeoutException("30 s went by in vain");
			} else {
				return "wait 0.0333";
			}
		}
		return steps.Count > 0 ? (string)steps.Dequeue() : null;
	}

	public static string run(string scene, params object[] steps) {
		Scenes.register();
		StringWriter output = new StringWriter();
		Engine.run(scene, new Play(steps), output);
		return output.ToString();
	}

	// the k-th listing that the screen command printed, from 1
	public static string screen(string output, int k) {
		string after = output.Split("screen:\n")[k];
		return string.Concat(after.Split('\n').TakeWhile(l => l.StartsWith("  ")).Select(l => l + "\n"));
	}

	// asserts that the parts stand in the output in this order
	public static void inOrder(string output, params string[] parts) {
		int at = 0;
		foreach (string p in parts) {
			Xunit.Assert.True(output.IndexOf(p, at) >= at, p);
			at = output.IndexOf(p, at) + p.Length;
		}
	}

	// the scene's component of that type
	public static T find<T>() where T : Component {
		return Engine.live.OfType<T>().First();
	}
}
