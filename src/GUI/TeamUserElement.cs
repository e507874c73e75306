/*
 * Displays one string per scrolled list row as the user name label, writing "#" when the string is
 * null, after passing the data and parent to the base element.
 */
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Zalvevex.GUI
{
    public class TeamUserElement : ScrolledListElement<string>
    {
        
        public Text UserName;


        public Button btn;
        public override void SetData(string user, Transform parentTransform)
        {
            
            base.SetData(user, parentTransform);
            if (user != null)
            {
                UserName.text = user;
            }
            else
            {
                UserName.text = "#";
            }
            btn.onClick.AddListener(() =>
                                    {
                                    }
            );

        }    
    }
}
