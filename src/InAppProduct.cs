/// <summary>
/// Holds one store product as plain data; the constructor copies its seven arguments into the
/// fields in declaration order.
/// </summary>
public class InAppProduct
{
	public int id;
	public string name_id;
	public string name_literal;
	public string desc_literal;
	public string price;
	public string icon;
	public bool permanent;
	
	public InAppProduct (int i, string nid, string n, string d, string p, string ic, bool per)
	{
		id = i;
		name_id = nid;
		name_literal = n;
		desc_literal = d;
		price = p;
		icon = ic;
		permanent = per;
	}
}
