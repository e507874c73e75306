using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Checks its InputField's text on every change (trimmed length within limits, only allowed
	/// characters) and raises onValidation with the result in IsValid.
	/// </summary>
	[RequireComponent(typeof(InputField))]
	public class InputFieldValidator : MonoBehaviour
	{
		[SerializeField]
		protected int _minLength = 3;
		[SerializeField]
		protected int _maxLength = 20;
		// Letters, digits, spaces and _ - . by default.
		[SerializeField]
		protected string _allowedPattern = @"^[\p{L}\p{N} _\-\.]*$";

		private InputField _input;

		public event Action onValidation = () => {};

		public bool IsValid { get; private set; }

		private void Awake()
		{
			_input = GetComponent<InputField>();
			_input.onValueChanged.AddListener(Validate);
			Validate(_input.text);
		}

		private void Validate(string text)
		{
			var trimmed = (text ?? string.Empty).Trim();
			IsValid = trimmed.Length >= _minLength
				&& (_maxLength <= 0 || trimmed.Length <= _maxLength)
				&& Regex.IsMatch(trimmed, _allowedPattern);
			onValidation();
		}
	}
}
