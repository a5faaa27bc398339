/*
 * Turns touch input into selection, building and destruction on the construction layer, and
 * exposes drag, pinching and rotation values to callers. Each FixedUpdate advances two small state
 * machines, SingleTouch and DoubleTouch. Their update returns the next state object, and queries
 * go to whichever state is current. A tap raycasts from the mouse position and either builds
 * through a SelectionArrow or selects the cell under the point. A touch held over half a second on
 * the Selection destroys it. sleep suspends these actions until awake, while the state machines
 * keep updating.
 */
using UnityEngine;

public class Finger : MonoBehaviour {

	public PlayerEye eye;
	public Selection selection;
	public ConstructionLayer constructionLayer;
	/// <summary>
	/// Both machines start in their idle base states, which report no tap, drag, pinch or rotation.
	/// </summary>
	private SingleTouch singleTouch = new SingleTouch();
	private DoubleTouch doubleTouch = new DoubleTouch();
	private bool sleeping;
	private bool shouldAwake;

	void Start () {
		if (!constructionLayer)
			constructionLayer = GameObject.FindWithTag("Terrain").GetComponent<ConstructionLayer>();
	}

	public Vector2 drag() {
		return singleTouch.drag();
	}

	public bool isTouchingTheScreen() {
		return Input.touchCount > 0;
	}
	
	public float pinching() {
		return doubleTouch.pinching();
	}
	
	public float rotation() {
		return doubleTouch.rotation();
	}
	
	public void sleep() {
		sleeping = true;
		// Clearing shouldAwake stops an earlier awake call from ending this new sleep at once.
		shouldAwake = false;
	}
	
	public void awake() {
		shouldAwake = true;
	}
		
	void FixedUpdate() {
		
		// States advance before the sleep check, so touches that begin or end during sleep are
		// still tracked.
		doubleTouch = doubleTouch.update();
		singleTouch = singleTouch.update();
		
		if (sleeping) {
			// Waking takes effect here, but this tick still returns; actions resume on the next
			// one.
			if (shouldAwake)
				sleeping = false;
			return;
		}

		// tap is true only during the single tick in which the state is SingleTouchEnded, because
		// the next update replaces it.
		if (singleTouch.tap()) {
			FingerHit hit = new FingerHit(eye.lens, Input.mousePosition);
			hit.onArrowHit(build);
			hit.onLayerHit(select);
		}
		// insistingTouch stays true every tick while the touch is held past 0.5 s, so destroy may
		// be requested more than once.
		if (singleTouch.insistingTouch()) {
			FingerHit hit = new FingerHit(eye.lens, Input.mousePosition);
			hit.onSquareHit(destroy);
		}
	}
	
	private void build(SelectionArrow arrow, Vector3 point) {
		arrow.build();
		// After building, the cell under the same point is selected and the eye turns to the
		// selection.
		select(constructionLayer, point);
		eye.lookAt(selection.transform.position);
	}
	
	private void startRunningBuild(SelectionArrow arrow, Vector3 point) {
		singleTouch.disableDrag();
	}
	
	private void select(ConstructionLayer layer, Vector3 point) {
		Cell cell = layer.selectCell(point);
		selection.select(cell);
		selection.drawGrid(layer.gridAround(cell));
	}
	
	private void destroy(Selection selection, Vector3 point) {
		selection.destroy();
	}

	private class DoubleTouch 
	{
		public virtual DoubleTouch update() {
			// Two or more touches leave the idle state and record the first two touches as the
			// starting pair.
			return Input.touchCount > 1 ? new DoubleTouchStarted(touches()) : this;
		}
		
		public virtual float pinching() {
			return 0;
		}
		
		public virtual float rotation() {
			return 0;
		}
		
		protected Touch[] touches() {
			return new Touch[] { Input.touches[0], Input.touches[1] };
		}
	}
	
	private class DoubleTouchStarted : DoubleTouch
	{
		private Touch[] initialTouches;
		
		public DoubleTouchStarted(Touch[] touches) {
			this.initialTouches = touches;
		}
		
		public override DoubleTouch update () {
			// The second tick with two fingers moves to the running state, with the starting pair
			// as the previous touches.
			return Input.touchCount < 2 ? new DoubleTouch() : new DoubleTouchRunning(initialTouches, touches());
		}
	}
	
	private class DoubleTouchRunning : DoubleTouch
	{
		private Touch[] previousTouches;
		private Touch[] currentTouches;
		
		public DoubleTouchRunning(Touch[] previousTouches, Touch[] currentTouches) {
			this.previousTouches = previousTouches;
			this.currentTouches = currentTouches;
		}
		
		public override DoubleTouch update () {
			if (Input.touchCount < 2) {
				return new DoubleTouch();
			}
			// The current pair shifts into previous each tick, so pinching and rotation measure
			// change over one tick.
			previousTouches = currentTouches;
			currentTouches = touches();		
			return this;
		}
		
		public override float rotation() {
			if (currentTouches[0].phase == TouchPhase.Moved && currentTouches[1].phase == TouchPhase.Moved) {
				Vector2 previousSegment = delta(previousTouches[0], previousTouches[1]);
				Vector2 currentSegment = delta(currentTouches[0], currentTouches[1]);
				// Vector2.Angle is unsigned. angle makes it negative when the cross product's z is
				// positive, and this negation flips it back. For example, a previous segment (1,0)
				// and a current segment (0,1) give 90°, cross z = 1, alpha -90, and rotation
				// returns 90.
				return -angle(previousSegment, currentSegment);
			}
			return 0;
	    }
		
		private float angle(Vector2 previousSegment, Vector2 currentSegment) {
			float alpha = Vector2.Angle(previousSegment, currentSegment);
			if (Vector3.Cross(previousSegment, currentSegment).z > 0) alpha = -alpha;	
			return alpha;
		}
		
		public override float pinching() {
			// Positive when the fingers spread, e.g. a distance going from 100 to 110 pixels
			// returns 10.
			return  distance(currentTouches[0], currentTouches[1]) - distance(previousTouches[0], previousTouches[1]);
		}
		
		private float distance(Touch t1, Touch t2) {
			return delta(t1, t2).magnitude;		
		}
		private Vector2 delta(Touch t1, Touch t2) {
			return t2.position - t1.position;		
		}
	}
	
	private class SingleTouch
	{
		protected Vector2 noMovement = new Vector2(0, 0);
		
		public virtual SingleTouch update() {
			// Only exactly one touch starts a single-touch gesture; two or more leave it idle.
			return Input.touchCount == 1 ? new SingleTouchStarted(Time.time) : this;
		}
		
		public virtual bool insistingTouch() {
			return false;
		}
		
		public virtual bool tap() {
			return false;
		}
		
		public virtual Vector2 drag() {
			return noMovement;
		}
		
		public virtual void disableDrag() {}
	}
	
	private class SingleTouchStarted : SingleTouch
	{
		private float startTime;
		private bool dragDisabled;
		
		public SingleTouchStarted(float startTime) {
			this.startTime = startTime;
		}
		
		public override SingleTouch update () {
			if (Input.touchCount < 1) {
				// Lifting the finger records the end time for tap. A second finger cancels to
				// idle, so that gesture never yields a tap.
				return new SingleTouchEnded(startTime, Time.time);
			}
			if (Input.touchCount > 1) {
				return new SingleTouch();
			}
			return this;
		}
		
		public override bool insistingTouch() {
			return Time.time - startTime > 0.5;
		}
		
		public override Vector2 drag() {
			// Drag is reported only while exactly one touch is in the Moved phase and drag has not
			// been disabled.
			if (dragDisabled) 
				return noMovement;
			if (Input.touchCount != 1)
				return noMovement;
			Touch touch = Input.touches[0];
			return touch.phase == TouchPhase.Moved ? touch.deltaPosition : noMovement;
		}
		
		public override void disableDrag() {
			dragDisabled = true;
		}
	}
	
	private class SingleTouchEnded : SingleTouch
	{
		private float startTime;
		private float endTime;
		
		public SingleTouchEnded(float startTime, float endTime) {
			this.startTime = startTime;
			this.endTime = endTime;
		}
		
		public override SingleTouch update () {
			return Input.touchCount == 1 ? new SingleTouchStarted(Time.time) : new SingleTouch();
		}
		
		public override bool tap() {
			float deltaTime = endTime - startTime;
			// A tap must last strictly between 0.05 and 0.4 s: 0.2 s counts, while 0.45 s is
			// neither a tap nor long enough to insist.
			return deltaTime > 0.05 && deltaTime < 0.4;
		}
	}
	
	private class FingerHit {
		
		private RaycastHit hit;
		private bool wasHit;
		
		public FingerHit(Camera eye, Vector2 position) {
			// Tries layer 8 first and falls back to layer 10, so a layer-8 hit takes precedence.
			raycast(eye, position, 8);
			if (!wasHit) raycast(eye, position, 10);
		}

		public void onArrowHit(HitAction<SelectionArrow> action) {
			if (wasHit) {
				SelectionArrow arrow = hit.collider.GetComponent<SelectionArrow>();
				if (arrow) {
					action(arrow, hit.point);
				}
			}
		}
		
		public void onLayerHit(HitAction<ConstructionLayer> action) {
			if (wasHit) {
				ConstructionLayer layer = hit.collider.GetComponent<ConstructionLayer>();
				if (layer) {
					action(layer, hit.point);
				}
			}
		}
		
		public void onSquareHit(HitAction<Selection> action) {
			if (wasHit) {
				Selection square = hit.collider.GetComponent<Selection>();
				if (square) {
					action(square, hit.point);
				}
			}
		}
		
		private void raycast(Camera eye, Vector2 position, int layer) {
			// A one-bit mask limits the ray to that single layer. The ray is built from
			// Input.mousePosition and runs at most 100 units.
			int layerMask = 1 << layer;
			Ray ray = eye.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit, 100, layerMask)) {
				wasHit = true;
			}
		}
	}

}
