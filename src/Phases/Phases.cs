/*
 * Abstract base for bosses, whose subclasses override phase1 and phase2.
 */
using UnityEngine;

public abstract class Phases : MonoBehaviour {

	public abstract void phase1();

	public abstract void phase2();
}
