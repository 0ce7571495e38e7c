/*
 * Bobs and spins the object around its starting local pose, with both phases wrapping within 0 to
 * π.
 */
using UnityEngine;

public class HighlighterAnimation : MonoBehaviour {
	[SerializeField]
	private float bobbingAmplitude = 0.5f;
	[SerializeField]
	private float bobbingFrequency = 2.0f;
	[SerializeField]
	private float rotationFrequency = 0.5f;

	private Vector3 basePosition;
	private Quaternion baseRotation;

	private float bobbingPhase = 0.0f;
	private float rotationPhase = 0.0f;

	private void Awake() {
		basePosition = transform.localPosition;
		baseRotation = transform.localRotation;
	}

	private void Update() {
		// Sine over 0 to π only rises and falls, so the object moves between its base and base
		// plus amplitude; a rotation phase of π maps to a full 360 degrees.
		transform.localPosition = basePosition + Vector3.up * Mathf.Sin(bobbingPhase) * bobbingAmplitude;
		transform.localRotation = baseRotation * Quaternion.Euler(0, rotationPhase / Mathf.PI * 360, 0);

		bobbingPhase += Time.deltaTime * bobbingFrequency * Mathf.PI;
		if (bobbingPhase >= Mathf.PI) {
			bobbingPhase -= Mathf.PI;
		}

		rotationPhase += Time.deltaTime * rotationFrequency * Mathf.PI;
		if (rotationPhase >= Mathf.PI) {
			rotationPhase -= Mathf.PI;
		}
	}
}
