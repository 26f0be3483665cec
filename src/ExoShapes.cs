/*
 * Builds and runs a ring of shapes on the circle set by this object's x scale. Initialize clears
 * the list and spaces new shapes around the rim, and each Shape adds itself back to exoshapes
 * through setPosObject and addShape. Update reshuffles which shapes are damageable every
 * colorChangeTime seconds, and also when a check every 0.1 s finds no damageable shape alive, then
 * pulses the body scale. startRage and stopRage pass a shake to every listed shape.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExoShapes : MonoBehaviour, IExoShape {

	public Transform circle;
	public Transform triangle;
	public Transform square;

	List<Shape> exoshapes = new List<Shape>();
	private const float TIME_CHECK_DESTROYABLE_SHAPES = 0.1f;

	State state;
	float timeSinceLastDestroyableCheck;

	// Use this for initialization
	void Start () {
        pulseRate = 4.0f;
		originalScale = transform.localScale;
		state = State.idle;

		changeTime = colorChangeTime;
	}

	void setDamagableShapes() 
	{
		foreach (Shape s in exoshapes) {
			s.setDamagable(false);
		}

		int minAmountDamagableShapes = Mathf.Min(2, exoshapes.Count);
		// Integer Random.Range excludes the upper bound, so with 10 shapes amount is 2 to 5, and
		// with fewer than 2 shapes it equals the shape count.
		int amount = Random.Range(minAmountDamagableShapes, Mathf.Min(6,exoshapes.Count));
		Shape[] shuffled = Helpers.Shuffle(exoshapes.ToArray());

		for (int i = 0; i < amount; i++) 
		{
			shuffled[i].setDamagable(true);
		}
	}

	private int NumDestroyableShapes()
	{
		int num = 0;
		foreach (var shape in exoshapes)
		{
			if (shape.IsAlive && shape.IsDamagable) {
				num++;
			}
		}

		return num;
	}

	public float colorChangeTime = 10f;
	float changeTime = 10f;
	
	// Update is called once per frame
	void Update () {
		bool changeDamageableExoShapes = false;

		changeTime -= Time.deltaTime;
		if (changeTime < 0)
		{
			changeTime = colorChangeTime;
			changeDamageableExoShapes = true;
		}

		timeSinceLastDestroyableCheck += Time.deltaTime;
		if (timeSinceLastDestroyableCheck > TIME_CHECK_DESTROYABLE_SHAPES) {
			timeSinceLastDestroyableCheck = 0.0f;
			// Covers the case where every damageable shape is dead, so a new set is picked within
			// about 0.1 s instead of waiting for the timer.
			if (NumDestroyableShapes() == 0) {
				changeDamageableExoShapes = true;
			}
		}

		if (changeDamageableExoShapes) {
			setDamagableShapes();
		}

		pulse ();
	}
	
	public void startRage(float intensity = 0.1f){
		foreach(Shape s in exoshapes){
			s.startShake(intensity);
		}
	}
	
	public void stopRage(){
		foreach(Shape s in exoshapes){
			s.stopShake();
		}
	}

	private void createRandomShapes(int numPositions) {
		for(int i=0; i<numPositions; i++){
			// t runs from 0 to (n-1)/n, so no two shapes share a spot; with 12 shapes the step is
			// 30 degrees.
			float t = (float)i/numPositions;

			float angle = t*Mathf.PI*2.0f;
			float r = transform.localScale.x/2;

			// Sine for x and cosine for y put the first shape at the top (0, r), and later ones
			// follow clockwise.
			float x = Mathf.Sin(angle)*r;
			float y = Mathf.Cos(angle)*r;

			int type = Random.Range(0,2);
			
			GameObject g = new GameObject();
			g.transform.position = new Vector3(x, y, 0);
			g.transform.SetParent(transform);
			switch(type){
			case 0:
				createShape(circle, g.transform, new Vector2(x,y));
				break;
			case 1:
				createShape(square, g.transform, new Vector2(x,y));
				break;
			}
		}
	}
	
	private void createShape(Transform shape, Transform parent, Vector2 pos) {
		Transform t = Instantiate(shape, pos, Quaternion.identity) as Transform;
		t.localRotation = Quaternion.Euler(0,0,Random.Range(0, 360));
		float scale = Random.Range(1.5f, 3.0f);
		t.localScale = new Vector3(scale, scale, 0);
		t.GetComponent<Shape>().setPosObject(parent); 
	}

	public void Initialize(){
		exoshapes.Clear();
		float r = transform.localScale.x/2;
		float circumference = Mathf.PI*2.0f*r;
		// One shape per 1.5 units of rim, truncated: localScale.x 6 gives r 3, a circumference of
		// about 18.85 and 12 shapes.
		float numShapes = (circumference/1.5f);
 		createRandomShapes((int) numShapes);

		//set damagables
		setDamagableShapes();
	}

	public List<Shape> Shapes{
		get{
			return exoshapes;
		}
	}

	/*
	 IMPLEMENTING INTERFACE
	 */

	public void addShape(Shape shape){
		exoshapes.Add(shape);
	}
	
	public void removeShape(Shape shape){
		exoshapes.Remove(shape);
	}

	public Vector3 originalScale{
		get;set;
	}

	public float pulseRate{
		get;set;
	}
	
	public float BodyRadius{
		get{
			return transform.localScale.x/2;
		}
        set
        {
			// Scale is the diameter, so BodyRadius 3 sets (6, 6, 1); originalScale is updated too,
			// or pulse would keep pulling back to the old size.
			transform.localScale = new Vector3(2*value, 2*value, 1);
			originalScale = transform.localScale;
		}
	}
	public int NumShapes{
		get { 
			return Shapes.Count;
		}
	}
	public int NumShapesAlive{
		get {
			return -1;
		}
	}
	public GameObject GameObject{
		get {
			return gameObject;
		}
	}

	public int MaxHealth{
		get {
			return -1;
		}
	}
	
	public int CurHealth{
		get {
			return -1;
		}
	}
	
	public void pulse()
	{
		// Swings x and y by up to 0.1 around originalScale; with pulseRate 4 one cycle takes about
		// 1.57 s.
		gameObject.transform.localScale = new Vector3(originalScale.x + Mathf.Sin(Time.time*pulseRate)*TIME_CHECK_DESTROYABLE_SHAPES,
		                                            originalScale.y + Mathf.Sin(Time.time*pulseRate)*TIME_CHECK_DESTROYABLE_SHAPES,
		                                            1);
	}

	public void ChangeDamageableExoShapes()
	{
		// Reshuffles at once but leaves changeTime running, so the timed reshuffle keeps its
		// schedule.
		setDamagableShapes();
	}

	private enum State{
		idle,
		rage
	}
}
