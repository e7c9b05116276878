/*
 * Acts as the pointer driven by GazeInputModule, registering itself in the module's static slot
 * while enabled. While the gaze stays on an object with a CanvasRenderer, it adds up time and
 * shows progress in the optional loading image. Once autoClickTime is reached, it invokes that
 * object's Button onClick if the button is interactable. Starting or leaving a gaze resets the
 * timer and the click flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GazePointer : MonoBehaviour, ICardboardPointer
{
    public bool isAutoClickOnce;  // Flag to allow multiple clicks when set to false
    public float autoClickTime = 1.0f;  // Time in seconds before auto-click
    public Image loadingImage;  // Optional: Image component to show loading state

    private float gazeTime = 0f;
    private bool isClicked = false;

    private void OnEnable()
    {
        GazeInputModule.cardboardPointer = this;
    }

    private void OnDisable()
    {
        // Clears the slot only if it still holds this pointer, so disabling one does not
        // unregister another pointer that registered later.
        if (GazeInputModule.cardboardPointer == this)
        {
            GazeInputModule.cardboardPointer = null;
        }
    }

    void Start()
    {
        if (loadingImage != null)
        {
            loadingImage.fillAmount = 0f;  // Initialize loading image to 0
        }
    }

    public void OnGazeEnabled()
    {
        // Do nothing
    }

    public void OnGazeDisabled()
    {
        // Do nothing
    }

    public void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition)
    {
        gazeTime = 0f;
        isClicked = false;
        if (loadingImage != null)
        {
            loadingImage.fillAmount = 0f;
        }
    }

    public void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition)
    {
        // Objects without a CanvasRenderer build up no time and are never clicked.
        if (targetObject.GetComponent<CanvasRenderer>() != null && !isClicked)
        {
            gazeTime += Time.deltaTime;

            // The fill is the fraction of the dwell time reached, so 0.5 seconds of a 1.0 second
            // autoClickTime fills half.
            UpdateLoadingImage(gazeTime / autoClickTime);

            if (gazeTime >= autoClickTime)
            {
                isClicked = true;
                HandleClick(targetObject);
                if (loadingImage != null)
                {
                    loadingImage.fillAmount = 0f;
                }

                // When isAutoClickOnce is true, isClicked stays set, so there are no further
                // clicks until OnGazeStart or OnGazeExit resets it. Otherwise a steady gaze clicks
                // again every autoClickTime.
                if (!isAutoClickOnce)
                {
                    isClicked = false; // Reset to allow clicking again
                    gazeTime = 0f; // Reset the gaze timer
                }
            }
        }
    }

    public void OnGazeExit(Camera camera, GameObject targetObject)
    {
        gazeTime = 0f;
        isClicked = false;
        if (loadingImage != null)
        {
            loadingImage.fillAmount = 0f;
        }
    }

    public void OnGazeTriggerStart(Camera camera)
    {
        // Do nothing
    }

    public void OnGazeTriggerEnd(Camera camera)
    {
        // Do nothing
    }

    private void UpdateLoadingImage(float amount)
    {
        if (loadingImage != null)
        {
            loadingImage.fillAmount = amount;
        }
    }

    public void HandleClick(GameObject targetObject)
    {
        Button button = targetObject.GetComponent<Button>();
        // Buttons made non-interactable, such as by GazeFPSMenu.Freeze, are ignored even when the
        // timer completes.
        if (button != null && button.interactable)
        {
            button.onClick.Invoke();
        }
    }
}
