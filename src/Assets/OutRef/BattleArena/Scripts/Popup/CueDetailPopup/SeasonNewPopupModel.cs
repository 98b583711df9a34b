/*
 * Empty model with no fields or behaviour.
 */
using UnityEngine;

public class SeasonNewPopupModel {

	public SeasonNewPopupModel() {
	}
}
