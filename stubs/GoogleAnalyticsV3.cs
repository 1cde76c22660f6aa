// Stand-in for Google Analytics' Unity plug-in: the dice table only holds a field of this type and calls nothing on it.
public class GoogleAnalyticsV3 : UnityEngine.MonoBehaviour { }
