// One T, made on first use and kept across scenes.
public class Singleton<T> where T : class, new() {

	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = new T ();
			}
			return instance;
		}
	}
}
