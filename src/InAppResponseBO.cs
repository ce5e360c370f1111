/*
 * Public fields for a gang id, a status string, gold and cash.
 */
using UnityEngine;
using Newtonsoft.Json;

public class InAppResponseBO
{
    public long gangId;
    public string status;
    public int gold;
    public double CashInHand;

    public InAppResponseBO()
    {

    }
}
