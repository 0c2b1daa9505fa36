using System.Threading;

// callback of a System.Threading.Timer: signals the AutoResetEvent (timer state) after 'count' ticks
public class CSiennaTimer
{
    private int m_invokeCount;
    private int m_maxCount;

    public CSiennaTimer(int count)
    {
        m_invokeCount = 0;
        m_maxCount = count;
    }

    /// <summary>
    /// Resetting the counter makes the event fire every 'count' ticks: with count 3 it is set on
    /// ticks 3, 6, 9.
    /// </summary>
    public void ProcessCommand(object state)
    {
        AutoResetEvent autoEvent = (AutoResetEvent)state;
        m_invokeCount++;
        if (m_invokeCount == m_maxCount)
        {
            m_invokeCount = 0;
            autoEvent.Set();
        }
    }
}
