/*
 * Two-button dialog that closes with "CANCELED" or "POSITIVE"; its handlers are attached before
 * base.Start runs.
 */
using Tween;
using UnityEngine;

public class RestoreRurchasesDialog : Dialog
{
	public Button close;
	public Button ok;

	protected override void Start()
	{
		this.close.OnPressed += (sender, args) => {
			this.Close("CANCELED");
		};

		this.ok.OnPressed += (sender, args) => {
			this.Close("POSITIVE");
		};

		base.Start();
	}
}
