using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens dialogs, each in its own scene, and hands each result to its intention's handler. Lives on one
/// object that outlives scene loads, made on first use.
/// </summary>
public class DialogManager : MonoBehaviour
{
	public const string ResultPositive = "POSITIVE";
	private const string ResultCanceled = "CANCELED";

	private static DialogManager _instance;
	public static DialogManager Instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("DialogManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<DialogManager>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// From opening until the handler has run, in the order opened: the last is the topmost.
	/// </summary>
	private readonly List<DialogIntention> _opened = new List<DialogIntention>();
	private readonly Queue<DialogIntention> _queued = new Queue<DialogIntention>();

	/// <summary>
	/// Opens the dialog now, over any open one.
	/// </summary>
	public void OpenDialog(DialogIntention intention)
	{
		_opened.Add(intention);
		SoundManager.Instance.PlaySfx(Game.DefaultDialogOpenSfxs);
		SceneManager.Instance.LoadScene(intention.CreateInTransition());
	}

	/// <summary>
	/// Opens the dialog once the open ones, and the ones queued before it, have closed.
	/// </summary>
	public void QueueDialog(DialogIntention intention)
	{
		if (_opened.Count == 0 && _queued.Count == 0)
			OpenDialog(intention);
		else
			_queued.Enqueue(intention);
	}

	/// <summary>
	/// Called by a dialog when it starts: binds it to the open intention of its scene and gives it the
	/// intention's data.
	/// </summary>
	internal void Bind(Dialog dialog)
	{
		string sceneName = dialog.gameObject.scene.name;
		DialogIntention intention = _opened.Find(i => i.Dialog == null && i.DialogSceneName == sceneName);
		if (intention == null)
			return;

		intention.Dialog = dialog;
		dialog.OnLoaded(intention.Data);
	}

	/// <summary>
	/// Takes the dialog's scene out; the handler gets the result once it is gone. A dialog already
	/// closing is left alone.
	/// </summary>
	internal void Close(Dialog dialog, string result)
	{
		DialogIntention intention = _opened.Find(i => i.Dialog == dialog);
		if (intention == null || intention.Closing)
			return;

		intention.Closing = true;
		SoundManager.Instance.PlaySfx(Game.DefaultDialogCloseSfxs);
		SceneManager.Instance.LoadScene(intention.CreateOutTransition(dialog.gameObject.scene,
			(scene, data) => Closed(intention, result)));
	}

	private void Closed(DialogIntention intention, string result)
	{
		_opened.Remove(intention);

		if (intention.Callback != null)
			intention.Callback(intention.Dialog, result);

		if (_opened.Count == 0 && _queued.Count > 0)
			OpenDialog(_queued.Dequeue());
	}

	/// <summary>
	/// Closes the topmost dialog as canceled. Returns false when no dialog is open.
	/// </summary>
	internal bool OnBackButtonPressed()
	{
		if (_opened.Count == 0)
			return false;

		Dialog top = _opened[_opened.Count - 1].Dialog;
		if (top != null)
			top.Close(ResultCanceled);

		return true;
	}
}
