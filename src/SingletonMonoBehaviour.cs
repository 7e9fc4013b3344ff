/*
 * Base class giving each subclass type one instance reachable through Instance, which is found
 * lazily in the scene and cached; Awake removes extra copies.
 */
using UnityEngine;

/**
 * @brief				シーン遷移に左右されないオブジェクトを管理する
 */
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance ;
	
	
	/**
	 * ## インスタンス
	 * @retval		取得したインスタンス
	 */
	public static T Instance{
		get{
			
			if(null != instance){
				return instance;
			}
			
			instance = (T)FindObjectOfType(typeof(T));
			
			if(null == instance){
				Debug.LogError("ERR : SingletonMonoBehaviour ... " + typeof(T)+ " is could not create");
			}
			
			return instance;
		}
	}
	
	protected void Awake(){
		if(this != Instance){
			Debug.LogWarning ("SingletonMonoBehaviour すでに存在 = " + Instance.GetType());
			// Removes only this component; subclass Awake methods still check this != Instance
			// because this return does not end them.
			Destroy(this);
			return;
		}
	}
}
