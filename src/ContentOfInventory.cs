/// <summary>
/// One inventory entry. Durability defaults to full (300, as the bars read it), so a new or
/// restored weapon does not break at once.
/// </summary>
public class ContentOfInventory
{
	public int id;
	public string name;
	public int count;
	public int durability = 300;
}
