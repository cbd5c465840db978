/*
 * Sizes a UI Image to its sprite. It first applies the sprite's native size and, when
 * setNativeSize is off, scales it down to fit within viewSize while keeping the aspect ratio.
 * Update runs the fit again when the sprite or the rounded rect size changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSpriteSizeSetter : MonoBehaviour 
{
	[SerializeField]
	private Image _view;
	public Vector2 viewSize = new Vector2(96 ,96);

	/// <summary>
	/// Finds the Image component the first time it is needed if no Image was assigned.
	/// </summary>
	public Image view
	{
		get
		{
			if(_view == null)
			{
				GetTargetComponent();
			}
			return _view;
		}
	}

	private Vector2 targetSize = Vector2.one * 100;
	private Vector3 sizeScale = Vector2.one ;
	private Vector2 sourceSize = Vector2.one * 100;
	public bool setNativeSize = true;
	
	void Reset()
	{
		// Runs when the component is added in the editor, so viewSize starts as the Image's
		// current size.
		GetTargetComponent();
	}
	void GetTargetComponent()
	{
		_view = GetComponent<Image>();
		if(_view != null)
			UpdateViewSizeize();
	}
    
	private Sprite preSprite;
	public void OnEnable ()
	{
		// Remembers the current sprite so that Update does not treat it as a new one.
		preSprite = view.sprite;
	}
	// Use this for initialization
	void Awake () 
	{
        
        
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( view != null && (preSprite != view.sprite || 
		                 (int)view.rectTransform.rect.size.x != (int)targetSize.x ||
		                 (int)view.rectTransform.rect.size.y != (int)targetSize.y ))
		{
			CaculateSize ();
		}
	}
	public void SetSprite (Sprite targetSprite)
	{
		view.sprite = targetSprite;
		// A disabled component is skipped because its Update does not run either.
		if (this.enabled)
		{
			CaculateSize();
		}
	}
	[ContextMenu("CaculateSize")]
	public void CaculateSize ()
	{
		if(view == null)
			return;
		
		preSprite = view.sprite;
		view.SetNativeSize ();

		if (!setNativeSize)
		{
			sourceSize = view.rectTransform.rect.size;

			sizeScale = new Vector3 (viewSize.x/sourceSize.x , viewSize.y/sourceSize.y , 0 );
			// The result is capped at 1, so the image can shrink but never grow. Example: native
			// 200x100 in a 96x96 box gives 0.48 and 0.96, so the scale is 0.48 and the size is
			// 96x48.
			float scale = Mathf.Min(1 , sizeScale.x , sizeScale.y);
			sizeScale.z = scale;
            
			targetSize = new Vector2(
				Mathf.CeilToInt(sourceSize.x * scale) ,
				Mathf.CeilToInt(sourceSize.y * scale)
			)  ;
            
			view.rectTransform.SetSizeWithCurrentAnchors (
				RectTransform.Axis.Horizontal , targetSize.x);
            
			view.rectTransform.SetSizeWithCurrentAnchors (
				RectTransform.Axis.Vertical , targetSize.y);
		}
	}

	[ContextMenu("UpdateViewSizeize")]
	public void UpdateViewSizeize ()
	{
		if(view == null)
			return ;

		viewSize = view.rectTransform.rect.size;
	}
	
}
