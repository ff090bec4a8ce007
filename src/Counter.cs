/*
 * Holds a float value that UI listeners display, and can advance it in two ways. Pending amounts
 * set through SetValueToAdd drain into the value at a set rate, and a ticking mode moves the value
 * up or down with game time. Update gathers frame time into short batches before applying either
 * one. After each change the value is pushed to every CounterListener found in the scene whose
 * counter field points to this Counter. A decreasing countdown reaching zero switches to Elapsed,
 * notifies the App, and can play an alarm sound once per whole second near its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Counter : MonoBehaviour {
    
    public string counterName;

    public IList<CounterListener> listeners;

	public App.State workingState = App.State.GameInProgress;

	/// <summary>
	/// Last whole second seen; the alarm sounds only when the integer second differs from it.
	/// </summary>
	private int lastSeconds;

	public float value;
	public float initialValue;

	public bool checkMaxValue;
	public float maxValue;
	public bool checkMinValue;
	public float minValue;

	public float addingTime; //czas do zaliczenia
	private float addingValuePerSecond; //o ile na sek punktowa jest zwiekszana
	public float valueToAdd; //ile musi przybyc, zeby aktualna wartosc osiagnela target value.

    
    public float timeScale=1;  //szybkolosc "tykania" licznika gry.
	public float addingBufferTime=0.2f;
	public float tickingBufferTime=0.5f;


	public TickingMode initialTickingMode;
	public TickingMode tickingMode;
	public enum TickingMode {None, Paused, Elapsed, DecreasingByTime, IncreasingByTime};
	public float alarmValue;
	public AudioClip alarmSound;
	public string actionOnElapsed;

	private float bufferTime;

	public void AddToMaximum() {
		SetValueToAdd(maxValue, true);
	}

    /// <summary>
    /// Keeps the same list instance and empties it, so repeated reads never duplicate entries.
    /// </summary>
    public void Init() {
		if (listeners==null) {
        	listeners = new List<CounterListener>();
        }

		listeners.Clear();
    }

    public void Awake() {
		Init();
    }

    /// <summary>
    /// Clearing listeners before rereading makes each listener fetch its TextMesh and handler again
    /// on the next DataToUi.
    /// </summary>
    public static void RefreshAllListeners() {

        App.Init();

    	Counter[] counters = App.app.rootGo.GetComponentsInChildren<Counter>(true);
		foreach (Counter counter in counters) {
			if (counter == null) {
				continue;
			}

            counter.SendClearToListeners();
            counter.ReadListeners();
			counter.DataToUi();
		}
		
    }

    public void ReadListeners() {
		Init();
		
		// Scans the whole scene, not just children, and keeps only listeners bound to this
		// Counter.
		CounterListener[] listenersFinded = FindObjectsOfType(typeof(CounterListener)) as CounterListener[];  
		foreach (CounterListener listener in listenersFinded) {  
			if (listener.counter==this) {

				listeners.Add(listener);

			}
		}  
    }

	public void Start() {
        ReadListeners();
		DataToUi();
	}

	public int Int() {
		return (int)Mathf.Round(value);
	}

	public bool IsLevelTimeUsing() {
		return tickingMode!= TickingMode.None;
	}

	/// <summary>
	/// Rounds the ratio to one decimal, e.g. a ratio of 0.27 gives 2.7, which rounds to 3, returned
	/// as 0.3.
	/// </summary>
	public float percentyl() {
		return Mathf.Round(currentRatio()*10) * 1 / 10;
	}

	/// <summary>
	/// Fraction of the initial value still left, capped at 1; e.g. initial 60 and value 15 gives
	/// 0.25. An initial value of 0 always yields 1.
	/// </summary>
	public float currentRatio() {
		if (initialValue==0f) {
			return 1.0f;
		}

		if (value>initialValue) {
			return 1.0f;
		}

		return value / initialValue;
	}

	/// <summary>
	/// Clamps to the enabled bounds, then raises lastSeconds if the unclamped argument's whole part
	/// is larger.
	/// </summary>
	public void SetValue(float value) {
		this.value = value;

		if (checkMinValue  && this.value < minValue) {
			this.value = minValue;
		}
		if (checkMaxValue && this.value>maxValue) {
			this.value = maxValue;
		}
		if (lastSeconds < (int)value) {
			lastSeconds = (int)value;
		}
		
		DataToUi();
	}

	public void SetMaximumValue() {
		SetValueToAdd(maxValue, true);
	}

	public void Add(float value) {
		SetValue(this.value + value);
	}

	public float GetValueWithValueToAdd() {
		return this.value + this.valueToAdd;
	}

	public void AddImmediately(float valueToAdd) {
		SetValue(value + valueToAdd);
	}

	public void SetValueToAdd(float valueToAdd, bool withReset) {
		SetValueToAdd(valueToAdd, withReset, addingTime);
	}

	public float RealValue() {
		return value + valueToAdd;
	}

	/// <summary>
	/// With withReset false the amount adds to what is still pending. Example: 10 pending plus 20
	/// over 2 seconds gives 30 pending at 15 per second.
	/// </summary>
	public void SetValueToAdd(float valueToAdd, bool withReset, float addingTime) {
		if (withReset) {
			this.valueToAdd = valueToAdd;
		} else {
			this.valueToAdd += valueToAdd;
		}

		if (addingTime == 0f) {
			// A zero adding time uses a huge rate, so the whole amount lands in the first batch.
			addingValuePerSecond = 100000000f;
		} else {
			// The rate drains the whole pending amount, old remainder included, in addingTime.
			addingValuePerSecond = this.valueToAdd / addingTime;
		}
    }

	public void Restart() {
		SetValue(this.initialValue);
        this.valueToAdd = 0;
		this.tickingMode = this.initialTickingMode;
	}

    /// <summary>
    /// Skips any frame with nothing pending and no ticking, any frame while paused, and any frame
    /// where the App is outside workingState, unless that is All.
    /// </summary>
    public void Update() {

        if (!IsTicking() && valueToAdd == 0) {
            return;
        }

		if (tickingMode==TickingMode.Paused) {
			return;
		}

		if (this.workingState!=App.State.All && App.app.state!=this.workingState) {
			return;
		}
        
		bufferTime += Time.deltaTime;

		// Only a positive pending amount uses the shorter adding batch. A negative amount waits
		// for the ticking batch length.
		if (valueToAdd>0) {
			if (bufferTime < addingBufferTime) {
				return;
			}
		} else {
			if (bufferTime < tickingBufferTime)  {
				return;
			}
		}

        if (valueToAdd != 0) {

			float step = bufferTime * addingValuePerSecond;

			// When the remaining step is no larger than this batch, it finishes exactly and rounds,
			// e.g. 3 left against a step of 5 lands on value+3.
			if (Mathf.Abs(valueToAdd) <= Mathf.Abs(step)) {

				SetValue(Mathf.Round(value + valueToAdd));
				valueToAdd = 0;

			} else {

				SetValue(value + step);
				valueToAdd = valueToAdd - step;

			}

        }

		if (IsTicking()) {
			if (tickingMode == TickingMode.IncreasingByTime) {
				// Ticking writes value directly, so it skips the bounds in SetValue and does not
				// raise lastSeconds.
				value = value + bufferTime * timeScale;
			} else {
				value = value - bufferTime * timeScale;
			}
		}

		// Clearing the batch here means the next step counts time from this frame.
		bufferTime = 0;
		

        DataToUi();

		CheckClockTick();
		CheckElapsed();
    }

	public void SendClearToListeners() {
		if (listeners==null) {
			return;
		}
		foreach (CounterListener listener in listeners) {
			listener.Clear();
		}
	}

	public void DataToUi() {
		foreach (CounterListener listener in listeners) {
			listener.DataToUi(this);
		}
	}

	public void CheckElapsed() {
		if (tickingMode != TickingMode.DecreasingByTime) {
			return;
		}
		if (value<=0) {
			value = 0;
			this.tickingMode = TickingMode.Elapsed;
			OnElapsed();
		}
	}

	public void OnElapsed() {
		if (actionOnElapsed!=string.Empty) {
        	App.app.OnTimerElapsed(this);
		}
	}

	public bool IsTicking() {
		return this.tickingMode == TickingMode.IncreasingByTime || this.tickingMode == TickingMode.DecreasingByTime;
	}


	public void CheckClockTick() {
		if (this.tickingMode != TickingMode.DecreasingByTime) {
			return;
		}

		float time = value;

		if (alarmValue>0 && alarmSound != null && time <= alarmValue && time > 0) {
			if (lastSeconds != (int)time) {

				lastSeconds = (int)time;
				App.app.GetComponent<AudioSource>().PlayOneShot(alarmSound);
				
			}
		}
	}

	public bool IsElapsed() {
		return this.tickingMode == TickingMode.Elapsed;
	}

    /// <summary>
    /// First decimal digit of the value, e.g. 12.37 becomes 123, then 3.
    /// </summary>
    public int GetFriction() {
        return (int)(value * 10) % 10;
	}

	public int GetSeconds(){
		return (int)value;
	}

	internal float Hours() {
		return value / 3600;
	}

	internal float Minutes() {
		return value / 60;
	}

	/// <summary>
	/// Sets value directly, with no bounds and no UI refresh, until the next Update.
	/// </summary>
	internal void StartActionCountdown(string action, float time) {
		this.actionOnElapsed = action;
		this.tickingMode = TickingMode.DecreasingByTime;
		this.value = time;
	}
}
