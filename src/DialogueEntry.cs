/*
 * Every frame, in edit mode too, it renames and colors the dialogue node from its flags and drops
 * null responses. It keeps one arrow per response, pointing from this node to that response, and
 * labels the node with its mood effect or ending. Arrows are loaded from the Arrow resource and
 * parented under the Arrows singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[ExecuteInEditMode]
public class DialogueEntry : MonoBehaviour {

	public List<GameObject> arrows;
	public Text text;
	public Text moodAffectText;


	public int moodEvaluationValue = 5;
	public int moodEffect;

	public bool isMyResponse;
	public bool isMoodEvaluator;
	public bool goToBeginning;
	public Ending ending;

	public List<DialogueEntry> responses;

	void Awake(){
		text = GetComponent<Text>();
	}
	void Update() {

		UpdateEdges();

	}

	public void UpdateEdges() {
		if ( isMoodEvaluator ) {
			name =  "Mood Eval ";
			text.text =  "Mood Eval ";
			text.color = Color.yellow;
		} else {
			text.text = text.text.Trim();
			// Replacing newlines keeps the length unchanged, so cutting at min(length, 15) never
			// runs past the end.
			name = text.text.Replace( '\n' , ' ' ).Substring( 0, Mathf.Min( text.text.Length, 15) ) ;
			if ( goToBeginning ) {
				text.color = Color.magenta;
			} else if ( isMyResponse ) {
				text.color = Color.green;
			} else {
				text.color = new Color( 0, 0.5f, 1 , 1);
			}
		}



		for ( int x = 0; x < responses. Count; x ++ ) {
			if ( responses[x] == null ) {
				responses.RemoveAt( x -- );
			}
		}


		if ( arrows == null ) {
			arrows = new List<GameObject>();
		}

		for ( int x = arrows.Count - 1; x >= 0; x -- ) {
			if ( ( x + 1 > responses.Count )&& arrows[x] != null ) {
				// Unity's overloaded == reports a destroyed object as null, so the check below
				// removes this slot in the same pass.
				DestroyImmediate( arrows[x].gameObject );
			}

			if ( arrows[x] == null ) {
				arrows.RemoveAt( x );
			}
		}

		for ( int x = 0; x < responses.Count; x ++ ) {
			if ( arrows.Count <= x ) {
				GameObject arrow = Instantiate( (GameObject)Resources.Load( "Arrow" ) ) as GameObject;
				arrows.Add( arrow );
			}

			GameObject arrow2 = arrows[x];

			Vector3 offset = transform.position - responses[x].transform.position;

			arrow2.transform.position = ( transform.position + responses[x].transform.position ) / 2.0f;
			// The offset points from the response back to this node, so its negation aims the
			// arrow toward the response.
			arrow2.transform.up = -offset.normalized;
			arrow2.transform.SetParent( Arrows.Instance.transform );


			// Length is 45% of the distance minus 4, with a floor of 1: nodes 20 units apart give
			// 9 - 4 = 5, and nodes 8 apart give -0.4, which is raised to 1.
			float dist = offset.magnitude * 0.45f;
			dist -= 4;
			dist = Mathf.Max( dist, 1 );
			arrow2.GetComponent<Arrow>().length = dist;

		}



		moodAffectText.transform.position = transform.position + Vector3.up * 6;

		if ( isMoodEvaluator || !isMyResponse ) {
			moodAffectText.text = string.Empty;
		} else if ( goToBeginning ) {
			moodAffectText.text = string.Empty;
		} else if ( moodEffect < 0 ) {
			moodAffectText.color = Color.red;
			moodAffectText.text = string.Empty + moodEffect;
		} else if ( moodEffect > 0 ) {
			moodAffectText.color = Color.cyan;
			moodAffectText.text = "+" + moodEffect;
		} else {
			moodAffectText.color = Color.yellow;
			moodAffectText.text = string.Empty + moodEffect;
		}

		// An ending label replaces whatever mood text was set above.
		if ( ending != Ending.None ) {
			moodAffectText.text = "[" + ending + "]" ;
			moodAffectText.color = Color.white;
		}

	}

	GameObject CreateQuad() {
		GameObject quad = GameObject.CreatePrimitive( PrimitiveType.Quad );
		return quad;
	}
}
