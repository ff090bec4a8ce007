/// <summary>
/// Callback for objects told when a counter's data changes; the counter itself is passed in.
/// </summary>
public interface ICounterListener {
	void OnDataChange(Counter counter);
}
