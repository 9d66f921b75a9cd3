/// <summary>
/// One collect point of OneJackPotBar_pre: it shows the amount it carries, flies from its cell to
/// the bar's head in the bar's space, then tells the bar EndWalletPoint and removes itself.
/// </summary>
public class OneJackPotPoint_pre : CollectSpriteIcon_pre
{
    public UILabel NumLab;

    public void F_Init(float fromX, float fromY, float toX, float toY, int num)
    {
        NumLab.text = num.ToString();
        F_Init(fromX, fromY, toX, toY);
    }
}
