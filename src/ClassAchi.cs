/// <summary>
/// A local achievement: its Play Games id and how many times it was earned here.
/// </summary>
public class ClassAchi {
	public string id;
	public int count;

	public ClassAchi(string id, int count) {
		this.id = id;
		this.count = count;
	}
}
