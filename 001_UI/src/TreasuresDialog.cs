/*
 * Dialog that lays out 20 achievement icons in a grid of five rows and four columns, and clears
 * the new-achievement flag when it opens. It closes plain from the close button and with
 * "POSITIVE" from the list button. The descriptions of all icons are kept in a static list, so the
 * static HideAllDescriprions can hide them from outside the dialog, including on a tap.
 */
using System;
using System.Collections.Generic;
using Tween;
using UnityEngine;
using Hive.GameCenter;
using TouchScript.Gestures;

public class TreasuresDialog : Dialog
{
	public Transform content;
	public Button closeButton;
	public TapGesture tapToHideAllDescriprions;
	public Button achievementsListButton;

	protected override void Start() 
	{
		base.Start();

		Player.HaveNewAchievement = false;

		this.closeButton.OnPressed += (sender, args) => 
		{
			this.Close();
		};

		this.achievementsListButton.OnPressed += (sender, args) => 
		{
			this.Close("POSITIVE");
		};

		this.tapToHideAllDescriprions.Tapped += (sender, args) => 
		{
			HideAllDescriprions();
		};

		// Clearing first drops any entries left by an earlier instance of the dialog.
		descriptions.Clear();

		for (int i = 0; i < 5; i++)
			for (int k = 0; k < 4; k++)
			{
				// Rows take indices from the top down: i = 0 takes 16–19 at the lowest y, and i =
				// 4 takes 0–3 at the highest y.
				int index = k + (4 - i) * 4;
				var achievement = GameCenter.Achievements[index];
				var icon = UnityEngine.Object.Instantiate(Resources.Load<AchievementIcon>("Prefabs/UI/achievementIcon"), content);

				icon.transform.localPosition = new Vector3(Units.ReferencePixelWidht * (-0.33333334f + 0.22222222f * k), Units.ReferencePixelHeight * ((1f / 7f) * i - 2f / 7f), -1f);
		
				icon.type = (AchievementType)index;
				icon.locked = !achievement.Gained;
				icon.column = k;
				icon.description.Set(icon.type, icon.locked);

				descriptions.Add(icon.description);
			}

		HideAllDescriprions();
	}

	public static void HideAllDescriprions()
	{
		foreach (var item in descriptions)
		{
			if (item != null)
				item.gameObject.SetActive(false);
		}
	}

	static List<AchievementDescription> descriptions = new List<AchievementDescription>();
}
