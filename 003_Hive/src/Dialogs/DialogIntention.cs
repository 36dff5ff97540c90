using UnityEngine.SceneManagement;

/// <summary>
/// A dialog to open: the scene that holds it, the data it gets, the handler of its result and, in the
/// generic form, the transitions that take its scene in and out.
/// </summary>
public abstract class DialogIntention
{
	protected DialogIntention(string dialogSceneName, object data, DialogHandler callback)
	{
		DialogSceneName = dialogSceneName;
		Data = data;
		Callback = callback;
	}

	internal string DialogSceneName { get; private set; }
	internal object Data { get; private set; }
	internal DialogHandler Callback { get; private set; }

	/// <summary>
	/// The dialog in the loaded scene, once it has started.
	/// </summary>
	internal Dialog Dialog { get; set; }
	internal bool Closing { get; set; }

	internal abstract SceneTransition CreateInTransition();
	internal abstract SceneTransition CreateOutTransition(Scene scene, SceneLoadedHandler onCompleted);
}

public class DialogIntention<TIn, TOut> : DialogIntention
	where TIn : SceneTransition, new()
	where TOut : SceneTransition, new()
{
	public DialogIntention(string dialogSceneName, object data, DialogHandler callback)
		: base(dialogSceneName, data, callback)
	{
	}

	internal override SceneTransition CreateInTransition()
	{
		return new TIn().SetUp(DialogSceneName, Data, null);
	}

	internal override SceneTransition CreateOutTransition(Scene scene, SceneLoadedHandler onCompleted)
	{
		return new TOut().SetUp(scene, Data, onCompleted);
	}
}
