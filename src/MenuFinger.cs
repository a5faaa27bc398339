/*
 * Turns raw touches into gestures with two small state machines, both advanced every physics step.
 * One tracks a two-finger pinch and pan; the other tracks a single finger's press, drag, long hold
 * and tap. The public methods only query the current states, so their answers change only when
 * FixedUpdate swaps in a new state object. onTap also casts a ray from the pointer into layer 12
 * and passes any hit component of the requested type, with the hit point, to a callback.
 */
using UnityEngine;

public class MenuFinger : MonoBehaviour
{
	private class DoubleTouch
	{
		protected Vector2 noMovement = new Vector2(0f, 0f);

		/// <summary>
		/// Idle state: a second finger starts a gesture and records the distance between the
		/// fingers as the baseline.
		/// </summary>
		public virtual DoubleTouch update()
		{
			if (Input.touchCount > 1)
			{
				return new DoubleTouchStarted(this.distance());
			}
			return this;
		}

		public virtual float pinching()
		{
			return 0f;
		}

		public virtual Vector2 rotation()
		{
			return this.noMovement;
		}

		protected float distance()
		{
			return (Input.touches[1].position - Input.touches[0].position).magnitude;
		}
	}

	private class DoubleTouchStarted : DoubleTouch
	{
		private float initialDistance;

		public DoubleTouchStarted(float initialDistance)
		{
			this.initialDistance = initialDistance;
		}

		/// <summary>
		/// Lasts one step: next, either the fingers lift and the gesture resets, or it becomes
		/// running with the baseline as the previous distance.
		/// </summary>
		public override DoubleTouch update()
		{
			if (Input.touchCount < 2)
			{
				return new DoubleTouch();
			}
			return new DoubleTouchRunning(this.initialDistance, this.distance());
		}
	}

	private class DoubleTouchRunning : DoubleTouch
	{
		private float previousDistance;

		private float currentDistance;

		public DoubleTouchRunning(float initialDistance, float currentDistance)
		{
			this.previousDistance = initialDistance;
			this.currentDistance = currentDistance;
		}

		public override DoubleTouch update()
		{
			if (Input.touchCount < 2)
			{
				return new DoubleTouch();
			}
			// Shifts current to previous each step, so pinching is the change over one physics
			// step; a distance of 200 and then 212 pixels gives 12.
			this.previousDistance = this.currentDistance;
			this.currentDistance = this.distance();
			return this;
		}

		public override Vector2 rotation()
		{
			if (Input.touchCount < 2)
			{
				return this.noMovement;
			}
			Touch first = Input.touches[0];
			Touch second = Input.touches[1];
			if (first.phase == TouchPhase.Moved && second.phase == TouchPhase.Moved)
			{
				// The pan is the mean of both fingers' movement, used only when both moved; (10,
				// 0) and (6, 4) give (8, 2).
				return (first.deltaPosition + second.deltaPosition) / 2f;
			}
			return this.noMovement;
		}

		public override float pinching()
		{
			return this.currentDistance - this.previousDistance;
		}
	}

	private class SingleTouch
	{
		protected Vector2 noMovement = new Vector2(0f, 0f);

		/// <summary>
		/// Idle state: exactly one finger starts a touch, stamped with the current time; two
		/// fingers at once leave it idle.
		/// </summary>
		public virtual SingleTouch update()
		{
			if (Input.touchCount == 1)
			{
				return new SingleTouchStarted(Time.time);
			}
			return this;
		}

		public virtual bool insistingTouch()
		{
			return false;
		}

		public virtual bool tap()
		{
			return false;
		}

		public virtual Vector2 drag()
		{
			return this.noMovement;
		}

		public virtual void disableDrag()
		{
		}
	}

	private class SingleTouchStarted : SingleTouch
	{
		private float startTime;

		private bool dragDisabled;

		public SingleTouchStarted(float startTime)
		{
			this.startTime = startTime;
		}

		public override SingleTouch update()
		{
			// Lifting the finger moves to the ended state with start and end times; a second
			// finger abandons the touch, so it never counts as a tap.
			if (Input.touchCount < 1)
			{
				return new SingleTouchEnded(this.startTime, Time.time);
			}
			if (Input.touchCount > 1)
			{
				return new SingleTouch();
			}
			return this;
		}

		public override bool insistingTouch()
		{
			// True once the finger has been down for more than half a second.
			return Time.time - this.startTime > 0.5;
		}

		public override Vector2 drag()
		{
			if (this.dragDisabled)
			{
				return this.noMovement;
			}
			if (Input.touchCount != 1)
			{
				return this.noMovement;
			}
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Moved)
			{
				return touch.deltaPosition;
			}
			return this.noMovement;
		}

		/// <summary>
		/// Stays in effect until this touch ends, because each new press creates a fresh state.
		/// </summary>
		public override void disableDrag()
		{
			this.dragDisabled = true;
		}
	}

	private class SingleTouchEnded : SingleTouch
	{
		private float startTime;

		private float endTime;

		public SingleTouchEnded(float startTime, float endTime)
		{
			this.startTime = startTime;
			this.endTime = endTime;
		}

		public override SingleTouch update()
		{
			// The ended state lasts one physics step: next it either restarts or goes idle, so tap
			// reads true only during that step.
			if (Input.touchCount == 1)
			{
				return new SingleTouchStarted(Time.time);
			}
			return new SingleTouch();
		}

		public override bool tap()
		{
			float deltaTime = this.endTime - this.startTime;
			// A tap is a press lasting more than 0.05 and less than 0.4 seconds: 0.2 counts, 0.02
			// and 0.5 do not.
			return deltaTime > 0.05 && deltaTime < 0.4;
		}
	}

	private class FingerHit
	{
		private RaycastHit hit;

		private bool wasHit;

		public FingerHit(Camera eye, Vector2 position)
		{
			this.raycast(eye, position, 12);
		}

		public void onHit<T>(HitAction<T> action) where T : Component
		{
			if (this.wasHit)
			{
				T target = this.hit.collider.GetComponent<T>();
				// Only a hit collider carrying a T triggers the action, which receives that
				// component and the world hit point.
				if (target)
				{
					action(target, this.hit.point);
				}
			}
		}

		private void raycast(Camera eye, Vector2 position, int layer)
		{
			int layerMask = 1 << layer;
			// Casts from the pointer position up to 100 units; wasHit stays false on a miss.
			Ray ray = eye.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out this.hit, 100f, layerMask))
			{
				this.wasHit = true;
			}
		}
	}

	private DoubleTouch doubleTouch = new DoubleTouch();

	private SingleTouch singleTouch = new SingleTouch();

	public Vector2 drag()
	{
		return this.singleTouch.drag();
	}

	public bool isTouchingTheScreen()
	{
		return Input.touchCount > 0;
	}

	public float pinching()
	{
		return this.doubleTouch.pinching();
	}

	public Vector2 rotation()
	{
		return this.doubleTouch.rotation();
	}

	public void onTap<T>(Camera eye, HitAction<T> action) where T : Component
	{
		// Fires only in the single step after a short press, because tap() is true only in the
		// ended state.
		if (this.singleTouch.tap())
		{
			FingerHit fingerHit = new FingerHit(eye, Input.mousePosition);
			fingerHit.onHit<T>(action);
		}
	}

	private void FixedUpdate()
	{
		// Updating both machines here ties their transitions to the physics rate.
		this.doubleTouch = this.doubleTouch.update();
		this.singleTouch = this.singleTouch.update();
	}
}
