/*
 * Base module that App.Load initializes and then polls: Initialize ignores its data and sets the
 * flag that IsInitialized returns.
 */
using UnityEngine;
using System;

public class AppModule : MonoBehaviour , IAppModule<DBItem>
{
	private bool initializeState = false;

	/// <summary>
	/// An override that skips the base call leaves the flag false, so App.Load keeps waiting unless
	/// IsInitialized is overridden as well.
	/// </summary>
	public virtual void Initialize(DBItem someData )
	{
		Debug.Log ("Doing something...");
		initializeState = true;
	}

	public virtual void DestroyChildrens ()
	{
		Debug.Log ("throw new System.NotImplementedException ();");
	}

	public virtual bool IsInitialized ()
	{
		return initializeState;
	}

	void Awake () 
	{
	}

}
