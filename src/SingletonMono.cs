/*
 * Gives each MonoBehaviour type a lazily found scene instance, and plain classes a lazily created
 * one. Instance searches the scene only when its cache is null, which under Unity's equality also
 * covers a destroyed object. DestroyDuplicates removes every other object of the type.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour  where T : MonoBehaviour {

    private static T instance;

    public static T Instance {
        get {
            if ( instance == null ) {
                instance = FindObjectOfType( typeof( T ) ) as T;
            }
            return instance;
        }
    }

    public bool DestroyDuplicates() {
        bool isSuper = false;
        SingletonMono<T>[] instances = FindObjectsOfType( typeof( T ) ) as SingletonMono<T>[];
        for ( int x = instances.Length - 1; x >= 0; x-- ) {
            if ( instances[x] != Instance) {
                if (instances[x] == this ) {
                    isSuper = true;
                }
                DestroyImmediate( instances[x].gameObject );
            }
        }
        // True when the caller was among the destroyed duplicates.
        return isSuper;
    }
}

public class Singleton<T> where T : class, new() {
    // --- Singleton Start ---
    private static T instance;
    public static T Instance {
        get {
            if ( Singleton<T>.instance == null ) {
                Singleton<T>.instance = new T();
            }
            return Singleton<T>.instance;
        }
    }
    // --- Singleton End ---
}
