/// <summary>
/// The lane a traffic vehicle is placed in by setPosition, which picks its lane change once it has
/// covered its distance: Right and Left steer to the middle, CenterLeft and CenterRight steer from
/// the middle to that side, Normal keeps straight.
/// </summary>
public enum CarPosition {
	Normal,
	Right,
	Left,
	CenterLeft,
	CenterRight
}
