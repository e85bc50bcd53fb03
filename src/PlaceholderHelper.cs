/*
 * Declares an internal class whose only member is an empty constructor.
 */
using UnityEngine;

internal class PlaceholderHelper {

	public PlaceholderHelper() {
	}
}
