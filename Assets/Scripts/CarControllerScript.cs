public partial class CarControllerScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Public, so Unity serializes it, and a saved inspector value replaces the constructor's
    /// default of 50.
    /// </summary>
    public float maxTorque;

    public CarControllerScript()
    {
        maxTorque = 50;
    }

    // Use this for initialization
    void Start()
    {
    
    }

    void FixUpdate()
    {
    
    }
}
