/*
 * Serializable list of hard-currency in-app products and the gem amount each one grants, with a
 * lookup by product id.
 */
using System.Collections.Generic;

namespace Zalvevex
{
  [System.Serializable]
  public class InAppConfig
  {
    public List<HCInApp> hcInApps;

    public int GetHCAmount(string productId)
    {
        // The first matching entry wins, and an unknown id returns 0, which the purchase system
        // treats as not a currency product.
        var index = this.hcInApps.FindIndex(c => c.productId == productId);
        if(index >=0)
            return hcInApps[index].amount;
            
        return 0;
    }
  }

  [System.Serializable]
  public class HCInApp
  {
    public string productId;
    public int amount;
  }
}
