/*
 * Keeps one loading object across scene loads; each later copy destroys its own GameObject in
 * Awake.
 */
using UnityEngine;


public class LoadingDoNotDestroy : MonoBehaviour
{
    static GameObject m_instance;

    void Awake()
    {
        DontDestroyOnLoad(this);

        if (m_instance == null)
        {
            m_instance = this.gameObject;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
