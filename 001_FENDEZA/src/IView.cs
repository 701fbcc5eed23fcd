using UnityEngine;

public interface IView
{
    /// <summary>
    /// Initialize the view
    /// </summary> 
    /// <param name="view"></param>
    void Init(GameObject view);
    
}
