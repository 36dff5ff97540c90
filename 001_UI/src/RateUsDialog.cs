/*
 * Three-button dialog that only closes with a result string: "CANCELED" from close, "POSITIVE"
 * from like and "NEGATIVE" from dislike.
 */
using Tween;
using UnityEngine;

public class RateUsDialog : Dialog
{
	public Button closeButton;
	public Button likeButton;
	public Button dislikeButton;

	protected override void Start() 
	{
		base.Start();
		this.closeButton.OnPressed += (sender, args) => 
		{
			this.Close("CANCELED");
		};

		this.likeButton.OnPressed += (sender, args) => 
		{
			this.Close("POSITIVE");
		};

		this.dislikeButton.OnPressed += (sender, args) => 
		{
			this.Close("NEGATIVE");
		};
	}
}
