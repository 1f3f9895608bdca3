/*
 * Drives a sprite-swapping button from pointer events: the normal, hover and pressed states each
 * set their own sprite and a text Y offset, and onClick fires only when a press is released over
 * the button. Awake caches the Image and text and records the text's starting position, OnEnable
 * and Start reset to normal, and isPressed stops hover enter and exit from replacing the pressed
 * look while the pointer is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class UIButton : MonoBehaviour, 
    IPointerEnterHandler,
    IPointerExitHandler, 
    IPointerDownHandler,
    IPointerUpHandler
{
    [Header("Button Images")]
    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite hoverSprite;
    [SerializeField] private Sprite pressedSprite;

    [Header("Text Position")]
    [SerializeField] private float normalTextY = 4f;
    [SerializeField] private float hoverTextY = 8f;
    [SerializeField] private float pressedTextY;

    [Header("References")]
    [SerializeField] private TextMeshProUGUI buttonText;

    [Header("Button Event")]
    public UnityEvent onClick;

    private Image buttonImage;
    /// <summary>
    /// True between pointer down and up, so enter and exit events during a drag leave the pressed
    /// sprite in place.
    /// </summary>
    private bool isPressed = false;
    private Vector2 textOriginalPosition;

    void Awake()
    {
        buttonImage = GetComponent<Image>();

        if (buttonImage == null)
        {
            Debug.LogError("Image 컴포넌트가 없습니다!");
        }

        // 텍스트가 Inspector에 없으면 자동으로 찾기
        if (buttonText == null)
        {
            buttonText = GetComponentInChildren<TextMeshProUGUI>();
        }

        // 텍스트가 있으면 원위치 저장
        if (buttonText != null)
        {
            // Captured once, so later state changes reuse this x and ignore any runtime move of
            // the text.
            textOriginalPosition = buttonText.rectTransform.anchoredPosition;
        }
    }

    void OnEnable()
    {
        // Resets the look whenever the object is re-enabled; a button hidden while hovered or
        // pressed would otherwise come back in that state.
        SetNormalState();
    }

    void Start()
    {
        SetNormalState();
    }

    // 마우스 호버 시작
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isPressed)
        {
            SetHoverState();
        }
    }

    // 마우스 호버 종료
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!isPressed)
        {
            SetNormalState();
        }
    }

    // 마우스 버튼 누름
    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        SetPressedState();
    }

    // 마우스 버튼 놓음
    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;

        // 버튼 범위 안에서 놓았는지 체크
        if (RectTransformUtility.RectangleContainsScreenPoint(buttonImage.rectTransform, eventData.position, eventData.pressEventCamera))
        {

            // 버튼 클릭 이벤트 실행
            onClick?.Invoke();
                // 클릭 후 호버 상태로
            SetHoverState();
            
        }
        else
        {
            SetNormalState();
        }
    }

    // 일반 상태
    private void SetNormalState()
    {
        if (buttonImage != null && normalSprite != null)
        {
            buttonImage.sprite = normalSprite;
            // SetNativeSize resizes the rect to the sprite, so sprites of different sizes change
            // the button's footprint between states.
            buttonImage.SetNativeSize();
        }

        if (buttonText != null)
        {
            Vector2 pos = textOriginalPosition;
            pos.y = normalTextY;
            buttonText.rectTransform.anchoredPosition = pos;
        }
    }

    // 호버 상태
    private void SetHoverState()
    {
        if (buttonImage != null && hoverSprite != null)
        {
            buttonImage.sprite = hoverSprite;
            buttonImage.SetNativeSize();
        }

        if (buttonText != null)
        {
            Vector2 pos = textOriginalPosition;
            pos.y = hoverTextY;
            buttonText.rectTransform.anchoredPosition = pos;
        }
    }

    // 눌림 상태
    private void SetPressedState()
    {
        if (buttonImage != null && pressedSprite != null)
        {
            buttonImage.sprite = pressedSprite;
            buttonImage.SetNativeSize();
        }

        if (buttonText != null)
        {
            Vector2 pos = textOriginalPosition;
            pos.y = pressedTextY;
            buttonText.rectTransform.anchoredPosition = pos;
        }
    }
}
