/*
 * Turns a held on-screen button into a smoothed 0-1 input: pointer down and up set buttonPressed,
 * and each frame inputValue rises or falls at inputSensitivity per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float inputValue;

    public bool buttonPressed;

    public float inputSensitivity = 1.5f;

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonPressed = true;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        buttonPressed = false;
    }

    private void Update()
    {
        if (buttonPressed)
        {
            // With sensitivity 1.5, going from 0 to 1 takes about 0.67 s.
            inputValue += Time.deltaTime * inputSensitivity;
        }
        else
        {
            inputValue -= Time.deltaTime * inputSensitivity;
        }

        inputValue = Mathf.Clamp(inputValue, 0.0f, 1.0f);
    }
}
