/*
 * Stands in for iTween moves and scales behind a constant switch. With animation off, a callback
 * is handed to CoroutineUtil.CallWaitForOneFrame. That callback sets the requested local axes
 * directly and sends the oncomplete message to oncompletetarget, so callers still get their
 * completion callback.
 */
using UnityEngine;
using System.Collections;

public class iTweenSwitcher {
    /// <summary>
    /// Constant false, so the iTween calls below are never reached.
    /// </summary>
    private static readonly bool kEnableAnimation = false;

    //target: オブジェクトのトランスフォーム
    // args: iTween.Hash()で作成したハッシュテーブル。
    // ここでは、"x"、"y"、"z"に座標値を指定すると、動いたものとしてiTween.MoveToの責務を代行する

    public static void MoveTo( GameObject target, Hashtable args ) {
        
        if( kEnableAnimation ) {
            iTween.MoveTo(target, args); 
            return; 
        }

        // On this path the time, easetype and islocal keys are ignored, and the position is always
        // set as local.
        CoroutineUtil.CallWaitForOneFrame(()=>{

            Vector3 position = target.transform.localPosition;

            // Values must be boxed floats; an int such as 0 fails the cast, so callers pass 0f.
            if( args.Contains( "x" ) ) position.x = (float)args[ "x" ];
            if( args.Contains( "y" ) ) position.y = (float)args[ "y" ];
            if( args.Contains( "z" ) ) position.z = (float)args[ "z" ];

            target.transform.localPosition = position;

            // Both keys are required; with only one present, no message is sent.
            if( args.Contains("oncompletetarget") && args.Contains("oncomplete") ){
                GameObject oncompleteTarget = ((GameObject)args["oncompletetarget"]);
                oncompleteTarget.SendMessage( ((string)args["oncomplete"]) );
            }
        });

    }

    /// <summary>
    /// Same flow as MoveTo, but writes localScale instead of localPosition.
    /// </summary>
    public static void ScaleTo( GameObject target, Hashtable args ) {

        if( kEnableAnimation ) {
            iTween.ScaleTo(target, args); 
            return; 
        }

        CoroutineUtil.CallWaitForOneFrame(()=>{

            Vector3 scale = target.transform.localScale;

            if( args.Contains( "x" ) ) scale.x = (float)args[ "x" ];
            if( args.Contains( "y" ) ) scale.y = (float)args[ "y" ];
            if( args.Contains( "z" ) ) scale.z = (float)args[ "z" ];

            target.transform.localScale = scale;

            if( args.Contains("oncompletetarget") && args.Contains("oncomplete") ){
                GameObject oncompleteTarget = ((GameObject)args["oncompletetarget"]);
                oncompleteTarget.SendMessage( ((string)args["oncomplete"]) );
            }
        });


    }
}
