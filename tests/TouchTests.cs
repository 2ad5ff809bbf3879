/*
 * Checks that the shared TouchHandler raises one event per touch phase: a single touch from finger
 * 1 is fed for one frame in each phase, and every handler records its event with the finger id and
 * x position.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TouchTests
{
	[Fact]
	public void FingerTouchesRaiseTheirPhasesEvents ()
	{
		Engine.Reset();
		List<string> events = new List<string>();
		TouchHandler handler = TouchHandler.SharedHandler();
		handler.onTouchesBegin += (id, pos) => events.Add("begin " + id + " " + pos.x);
		// The moved event also records whether Fire1 reads as held while the finger moves.
		handler.onTouchesMoved += (id, pos) => events.Add("moved " + id + " " + pos.x + " " + Input.GetButton("Fire1"));
		handler.onTouchesStationary += (id, pos) => events.Add("stationary " + id + " " + pos.x);
		handler.onTouchesEnded += (id, pos) => events.Add("ended " + id + " " + pos.x);
		handler.onTouchesCancelled += (id, pos) => events.Add("cancelled " + id + " " + pos.x);
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary, TouchPhase.Ended, TouchPhase.Canceled })
		{
			// x is 10 plus the phase's value, so 10 to 14 show which frame raised each event.
			Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2(10 + (int)phase, 5), phase = phase } };
			Engine.Frame();
		}
		// This extra frame must add no event, so exactly five entries remain.
		Engine.Frame();
		Assert.Equal(new[] { "begin 1 10", "moved 1 11 True", "stationary 1 12", "ended 1 13", "cancelled 1 14" }, events);
	}
}
