/*
 * Debug key bindings for testing a level. Awake switches the component off when the cheat flag is
 * unset, so Update never runs. When it does run, each frame it rechecks the flag and the game
 * instance, then maps single key presses to game actions: a multiplier impulse, the results
 * screen, revealing cards, a wild card, suit progress, and the four bonus slots.
 */
using UnityEngine;

public class s_CheatsInput : MonoBehaviour
{

    void Awake()
    {
        if(!s_Common.cheatKeys)
        {
            enabled = false;
        }
    }

    void Update()
    {
        // The flag is tested again here, so clearing it at runtime stops the keys even though the
        // component stays enabled.
        if(s_Game.instance != null && s_Common.cheatKeys)
        {
            if(Input.GetKeyDown( "q" ))
            {
                Vector3 top = s_Game.instance.sDeck.GetAverageDeckPosition();
                // Only x and y of the deck's average position are passed; z is dropped.
                s_MultiplierImpulse.CreateImpulse( new Vector2( top.x, top.y ) );
            }

            if(Input.GetKeyDown( "r" ))
            {
                // One star per card short of three left on the level, floored at zero. For
                // example, 1 card left gives 2 stars, and 5 left gives -2, which is clamped to 0.
                int stars = 3 - s_Level.instance.GetLevelCardsLeft();
                if(stars<0)
                    stars = 0;
                s_Game.instance.sResults.Open( stars );
            }

            if(Input.GetKeyDown( "t" ))
            {
                s_Game.instance.sResults.Open( 3 );
            }

            if(Input.GetKeyDown( "s" ))
            {
                s_Game.instance.ShowSomeCards( 30 );
            }
            
            if(Input.GetKeyDown( "w" ))
            {
                s_Game.instance.CreateWildCards( 1 );
            }
        
            if(Input.GetKeyDown( "1" ))
            {
                // Keys 1 to 4 map to suit indices 0 to 3.
                s_Game.instance.ProgressSuit( 0 );
            }
            
            if(Input.GetKeyDown( "2" ))
            {
                s_Game.instance.ProgressSuit( 1 );
            }
            
            if(Input.GetKeyDown( "3" ))
            {
                s_Game.instance.ProgressSuit( 2 );
            }
            
            if(Input.GetKeyDown( "4" ))
            {
                s_Game.instance.ProgressSuit( 3 );
            }

            if(Input.GetKeyDown( "5" ))
            {
                // Keys 5 to 8 map to bonus slots 0 to 3, so bonuses needs at least four entries.
                s_Game.instance.sGui.bonuses[0].Activate();
            }
            
            if(Input.GetKeyDown( "6" ))
            {
                s_Game.instance.sGui.bonuses[1].Activate();
            }
            
            if(Input.GetKeyDown( "7" ))
            {
                s_Game.instance.sGui.bonuses[2].Activate();
            }
            
            if(Input.GetKeyDown( "8" ))
            {
                s_Game.instance.sGui.bonuses[3].Activate();
            }
        }
    }
}
