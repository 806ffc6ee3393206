/*
 * Drives a gauge. A value passed to FreshInfo becomes a 0–1 target fraction of maxSlot, and Update
 * moves the displayed fraction toward it at a capped rate each frame. On each frame the displayed
 * fraction moves, FreshPercentInfo refreshes the label, fill, pole position, tint and pointer
 * rotation from it. While the displayed fraction sits inside warningFillValue, a countdown runs
 * and then shows the warning tween once. Init sets maxSlot, which FreshInfo divides by.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ImageSlot : MonoBehaviour
{

    public string head;
    public string middle = "/";
    public string trail = "t";
    public string strFormat = "f0";
    public bool onlyShowTotal = false;
    public Text text;
    public float maxSlot;
    public float targetSlot;
    public float currentSlot = 0f;
    public Image currentImage;
    public Image targetImage;
    public Image colorChangeImage;
    public Color normalColor;
    public Color warningColor;

    public float maxDelataSpeed = 100;
    public float targetPercent;
    public float currentPercent;
    public Image targetPoleImage;
    public Image currentPoleImage;
    public Vector3 targetPoleStartLocalPosition;
    public Vector3 targetPoleEndLocalPosition;
    public Transform rotationPointer;
    public Vector3 targetRotationPointerStartRotation;
    public Vector3 targetRotationPointerEndRotation;

    public Image warningImage;
    public UITween warningTween;
    public float warningTimeLeft = 2f;
    public Vector2 warningFillValue;

    void Start()
    {
        // A shorter warning delay applies on every level except level 2.
        if (Main.Sington().GetUserData().nowlevel != 2)
        {
            this.warningTimeLeft = 0.2f;
        }

    }
    void Update()
    {
        if (currentPercent >= warningFillValue.x && currentPercent <= warningFillValue.y)
        {
            ToggleWarning(true);
        }
        else
        {
            ToggleWarning(false);
        }
        if (currentPercent != targetPercent)
        {
            // Moves at most maxDelataSpeed * deltaTime per frame; with speed 100 and a 0–1
            // fraction, a single 0.02 s frame can cover the whole range.
            currentPercent = Mathf.MoveTowards(currentPercent, targetPercent, maxDelataSpeed * Time.deltaTime);
            FreshPercentInfo();
        }
    }
    private void ToggleWarning(bool warnFlag)
    {
        if (warningImage == null)
        {
            return;
        }
        if (warnFlag)
        {
            if (warningImage.rectTransform.localScale != Vector3.one)
            {
                warningImage.rectTransform.localScale = Vector3.one;
            }
            // The countdown runs only while the fraction stays in the warning band, and nothing
            // here resets it after it reaches zero, so Show fires only on the frame it crosses
            // zero.
            if (this.warningTimeLeft > 0)
            {
                this.warningTimeLeft -= Time.deltaTime;
                if (this.warningTimeLeft <= 0)
                {
                    if (warningTween != null && !warningTween.isTweening)
                    {
                        warningTween.Show();
                    }
                }
            }
        }
        else
        {
            // The warning is hidden through zero scale rather than by disabling the object.
            if (warningImage.rectTransform.localScale != Vector3.zero)
            {
                warningImage.rectTransform.localScale = Vector3.zero;
            }

        }
    }

    public void Init(float max, float target)
    {
        currentSlot = 0;
        this.maxSlot = max;
        this.targetSlot = target;
        if (targetImage != null)
        {
            targetImage.fillAmount = this.targetSlot / this.maxSlot;
        }
        if (currentPoleImage != null)
        {
            // Places currentPoleImage at the target fraction; FreshPercentInfo later moves it to
            // the displayed fraction.
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);
        }
        FreshInfo(0);
    }
    public void FreshInfo(float currentValue)
    {
        this.currentSlot = currentValue;
        // Example: max 200 and value 50 give 0.25; values above max clamp to 1.
        targetPercent = Mathf.Clamp01(this.currentSlot / this.maxSlot);
    }
    [ContextMenu("FreshPercentInfo")]
    void FreshPercentInfo()
    {
        if (text != null)
        {
            if (onlyShowTotal)
            {
                // The label only changes when the displayed fraction moves; with current 30,
                // target 100, format f0, an empty head and the default middle and trail, the full
                // form gives "30/100t".
                text.text = this.targetSlot.ToString(strFormat) + trail;
            }
            else
            {
                text.text = head + this.currentSlot.ToString(strFormat) + middle + this.targetSlot.ToString(strFormat) + trail;
            }
        }
        if (currentImage != null)
        {
            currentImage.fillAmount = currentPercent;
        }
        if (currentPoleImage != null)
        {
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
        }
        if (colorChangeImage != null)
        {
            colorChangeImage.color = Color.Lerp(normalColor,warningColor,currentPercent);
        }
        if (rotationPointer != null)
        {
            rotationPointer.localRotation = Quaternion.Euler(Vector3.Lerp(targetRotationPointerStartRotation, targetRotationPointerEndRotation, currentPercent));
        }

    }
}
