// Stand-in for the billing SDK's PayControl (billing is not rebuilt): it records the order it is
// handed and grants nothing.
public class PayControl
{
    public static PayControl Instance = new PayControl();

    public string order;

    public int type;

    public void PayListener(string order, int type)
    {
        this.order = order;
        this.type = type;
    }
}
