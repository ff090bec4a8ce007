/// <summary>
/// Touch callbacks; by default the Touchy overload drops it and calls OnTouchUp(touchable).
/// </summary>
public interface ITouchReceiver {
	void TouchUpdate(Touchable touchable);
	void SwipBy(Touchable touchable);
	void OnTouchUp(Touchable touchable);
	void OnTouchUp(Touchable touchable, Touchy touchy) { OnTouchUp(touchable); }
}
