/*
 * Base class for ending singletons, where T is the concrete ending class; it adds an overridable
 * Start to SingletonMono.
 */
using UnityEngine;

public class GameEnding<T> : SingletonMono<T> where T : GameEnding <T> {

	protected virtual void Start () {

	}
}
