/*
 * Builds a black sprite parented to the main camera and sized to its orthographic view, then fades
 * its alpha in and out with DOTween. Listeners on FadeEvent hear each state through raise.
 * FadeInOut reads the SpriteRenderer that CreateFadeScreen adds, so the screen must be made there
 * first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Visual.FadeScreen
{
    public enum FadeState
    {
        INVISIBLE,
        VISIBLE,
        MID,
        OPAQUE,
        NEGATIVE_STATE
    }

    // A black screen over the scene, for the change between two questions.
    public class FadeScreen : MonoBehaviour
    {
        public event UnityAction<FadeScreen, FadeState> FadeEvent;

        public static FadeScreen CreateFadeScreen(FadeState state, string sortingLayer)
        {
            Camera cam = Camera.main;
            GameObject screen = new GameObject("FadeScreen");
            screen.transform.SetParent(cam.transform);
            // Cancels the camera's z so the screen sits in front of it; a camera at z -10 gives a
            // local z of 10.
            screen.transform.localPosition = new Vector3(0, 0, -cam.transform.position.z);
            // The view is orthographicSize × 2 units high and aspect times that wide, so a size of
            // 5 at aspect 1.6 gives a scale of 16 × 10.
            screen.transform.localScale = new Vector3(cam.orthographicSize * 2 * cam.aspect, cam.orthographicSize * 2, 1);
            SpriteRenderer sr = screen.AddComponent<SpriteRenderer>();
            sr.sortingLayerName = sortingLayer;
            // Only INVISIBLE starts transparent; every other state starts fully black.
            sr.color = new Color(0, 0, 0, state == FadeState.INVISIBLE ? 0 : 1);
            return screen.AddComponent<FadeScreen>();
        }

        // Covers the screen in tIn seconds, says VISIBLE, OPAQUE, MID and NEGATIVE_STATE, uncovers it in tOut seconds
        // and says INVISIBLE.
        public void FadeInOut(float tIn, float tOut)
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            // The fade-out is started inside the fade-in's callback, so the two never overlap and
            // all four middle states are raised in the same frame.
            sr.DOFade(1, tIn).OnComplete(() =>
            {
                raise(FadeState.VISIBLE);
                raise(FadeState.OPAQUE);
                raise(FadeState.MID);
                raise(FadeState.NEGATIVE_STATE);
                sr.DOFade(0, tOut).OnComplete(() => raise(FadeState.INVISIBLE));
            });
        }

        void raise(FadeState state)
        {
            if (FadeEvent != null)
            {
                FadeEvent(this, state);
            }
        }
    }
}
