/// <summary>
/// A wild flying over the reward panel from where it was placed to the cell that turns wild. On
/// landing it tells its parent (the "RewardPanel") CleanShootWildObjAndCreatWild with that cell,
/// which puts the wild there and, once every flight has landed, destroys the flyers.
/// </summary>
public class ShootWild_pre : CollectSpriteIcon_pre
{
    private int m_Index;

    public void F_Init(int index, float endX, float endY)
    {
        m_Index = index;
        F_Init(transform.localPosition.x, transform.localPosition.y, endX, endY);
        m_FlyTime = 0.6f;
    }

    protected override void F_FlyEnd()
    {
        transform.parent.gameObject.SendMessage("CleanShootWildObjAndCreatWild", m_Index);
    }
}
