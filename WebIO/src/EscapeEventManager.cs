/*
 * Routes the Escape key to one handler per press. A shared instance keeps a list of registered
 * EscapeEventObject entries sorted by descending order. On Escape it first closes an open quit
 * popup, then hands the tutorial case to the webview exit popup, and otherwise sends the first
 * active entry's function name to its target. Escape is ignored while disabled or while NetManager
 * reports busy.
 */
using UnityEngine;
using System.Collections.Generic;

public class EscapeEventManager : MonoBehaviour
{
	private List<EscapeEventObject> escapeList = new List<EscapeEventObject>();
	
	private QuitGamePopup quitGamePopupEscapeObject = null;
	private Tutorial tutorialObjectEscapeObject = null;
	
	public bool enabledEscapeKey = true;

    private static EscapeEventManager _instance = null;
	/// <summary>
	/// Reuses any instance already in the scene, or creates one that survives scene loads.
	/// </summary>
	public static EscapeEventManager Instance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = FindObjectOfType(typeof(EscapeEventManager)) as EscapeEventManager;
				
				if ( _instance == null )
				{
					GameObject instanceObject = new GameObject( "EscapeEventManager");
					_instance = instanceObject.AddComponent<EscapeEventManager>();				
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}	
	
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) ) 
		{
			if( !this.enabledEscapeKey ) return;
			if( NetManager.Instance.IsBusy()) return;
			if( quitGamePopupEscapeObject != null && 
					quitGamePopupEscapeObject.gameObject.activeSelf )
			{
				quitGamePopupEscapeObject.gameObject.SetActive(false);
				return;
			}			
			
			if( tutorialObjectEscapeObject != null && 
					TutorialManager.Instance.isRunning() &&
					tutorialObjectEscapeObject.gameObject.activeSelf)
			{
				KakaoFenreto.Instance.ShowMarblePop_Webview_ExitPopup();
				return;
			}
			
			// The list is kept sorted by descending order, so the first active entry is the
			// topmost screen. Entries destroyed since they registered are dropped first.
			escapeList.RemoveAll( e => e == null );
			for( int i=0; i<escapeList.Count; i++)
			{
				if( escapeList[i].gameObject.activeInHierarchy )
				{
					// Entries missing a target or a function name are logged and skipped, so the
					// next active entry gets the key.
					if( escapeList[i].target == null ||
							string.IsNullOrEmpty( escapeList[i].functionName) )
					{
						Debug.Log("ERROR : 실행할 함수나 target이 없음");
						continue;
					}
					
					if( escapeList[i].target == null )
					{	
						escapeList[i].target = escapeList[i].gameObject;
					}					
					
					Debug.Log( escapeList[i].target.ToString() + " / " + escapeList[i].functionName );	//	인수로 pmessage가 들어가있는데...
					// The manager's own GameObject is passed as the message argument, and a target
					// without that method is ignored silently.
					escapeList[i].target.SendMessage( escapeList[i].functionName, 
															this.gameObject, 
															SendMessageOptions.DontRequireReceiver );
					return;
				}					
			}
		}		
	}
	
	private void SortEscapeList()
	{
		this.escapeList.Sort(SortOrderNumber);
	}
	
	/// <summary>
	/// Returning 1 when obj1 has the smaller order puts higher orders first, so orders 1, 5, 3 sort
	/// to 5, 3, 1.
	/// </summary>
	private int SortOrderNumber(EscapeEventObject obj1, EscapeEventObject obj2) 
	{
		if(obj1.order < obj2.order)
			return 1;
		else if(obj1.order > obj2.order)
			return -1;
		else
			return 0;
	}	
	
	public void AddEscapeList( EscapeEventObject targetObject )
	{
		escapeList.Add( targetObject );
		this.SortEscapeList();
	}
	
	public void AddQuitGamePopup( QuitGamePopup targetObject )
	{
		// Only the first popup registered is kept; later ones are ignored until
		// GotoFirstSceneByNetworkError clears the reference.
		if( quitGamePopupEscapeObject == null )
		{
			quitGamePopupEscapeObject = targetObject;
		}
	}
	
	public void AddTutorialObjectEscapeObject( Tutorial targetObject )
	{
		if( tutorialObjectEscapeObject == null )
		{
			tutorialObjectEscapeObject = targetObject;
		}
	}	
	
	public void Clear()
	{
		// Clear leaves the quit popup and tutorial references in place.
		escapeList.Clear();
		enabledEscapeKey = true;	
	}
	
	public void GotoFirstSceneByNetworkError()
	{
		quitGamePopupEscapeObject = null;
		tutorialObjectEscapeObject = null;		
	}
}
