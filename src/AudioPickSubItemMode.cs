/// <summary>
/// Options for choosing sub-items: disabled, random, sequential or played simultaneously.
/// </summary>
public enum AudioPickSubItemMode {
	Disabled,
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst
};
