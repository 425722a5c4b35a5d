/*
 * Loops forever, swapping the object's material texture between two images. Each time, the object
 * grows from zero to full scale over half a second on an eased curve, then holds for about 1.3
 * seconds before the next swap.
 */
using UnityEngine;
using System.Collections;

public class TFAnimHelp:MonoBehaviour
{
	public Texture2D Tex1;
	public Texture2D Tex2;
    IEnumerator Start()
    {
		while (true)
		{
            TweenScale.Begin(gameObject, 0.5f, Vector3.one).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
            yield return new WaitForSeconds(1.8f);
			renderer.material.mainTexture=Tex2;
			transform.localScale=Vector3.zero;
			 TweenScale.Begin(gameObject, 0.5f, Vector3.one).animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
            yield return new WaitForSeconds(1.8f);
			renderer.material.mainTexture=Tex1;
			transform.localScale=Vector3.zero;
		}
    }
	void Update()
	{
	}
}
