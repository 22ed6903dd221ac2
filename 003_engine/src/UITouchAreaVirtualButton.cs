/*
 * Shows an on-screen button that jumps to wherever a UITouchArea is pressed, follows the finger,
 * and holds a virtual input button down while pressed. The area's press, move and release events
 * drive it; they are subscribed only while this component is enabled.
 */
using UnityEngine;
using engine.input;

public class UITouchAreaVirtualButton : MonoBehaviour
{
	public Transform Button;
	public UIPlayTween TweenAnimation;
	public UITouchArea TouchArea;
	public KeyInput TypeButton;
	public VirtualInputButton VirtBtn;
		

	private void Awake()
	{
		this.InitTouchArea();
		this.InitTweenAnimation();
		this.InitButton();
	}

	private void OnEnable ()
	{
		// Requires TouchArea to be assigned or found in the children during Awake.
		this.TouchArea.onPressDown += this.TapDown;		
		this.TouchArea.onMove += this.Move;
		this.TouchArea.onPressUp += this.TapUp;
	}

	private void OnDisable ()
	{
        this.TouchArea.onPressDown -= this.TapDown;
        this.TouchArea.onMove -= this.Move;
        this.TouchArea.onPressUp -= this.TapUp;
	}

	private void InitTouchArea()
	{
		if(this.TouchArea == null)
            this.TouchArea = this.GetComponentInChildren<UITouchArea>();
	}

	private void InitTweenAnimation()
	{
		if(this.TweenAnimation != null)
			return;
		
		this.TweenAnimation = this.GetComponentInChildren<UIPlayTween>();
	}

	private void InitButton()
	{
		if(this.Button == null || this.TypeButton == KeyInput.None)
        {
			// Without a visual or a key, the object is switched off and no virtual button is
			// registered.
			this.gameObject.SetActive(false);
			return;
		}
		
		this.VirtBtn = engine.input.VirtualInputController.RegisterVirtualButton(new VirtualInputButton((int)this.TypeButton));
	}

	private void TapDown (Vector2 pos)
	{
        pos = UICamera.currentCamera.ScreenToWorldPoint(pos);
        this.Button.position = pos;
        this.VirtBtn.Pressed();
		if(this.TweenAnimation != null)
			this.TweenAnimation.Play(true);
	}
	
	private void TapUp ()
	{
		// UITouchArea fires onPressUp on every reset, so this can run without a matching press.
		this.VirtBtn.Released();
		if(this.TweenAnimation != null)
			this.TweenAnimation.Play(false);
	}

	private void Move(Vector2 pos)
	{
		pos = UICamera.currentCamera.ScreenToWorldPoint(pos);
		this.Button.position = pos;
	}
}
