
public class PopInventory_Lake_Resource : PopManager
{
    private void Start()
    {

    }//end function

    private void Update()
    {

    }//end function

    private void MoveToLevelGate()
    {
        // The page switch starts before this popup closes.
        gm.MoveToPage("PageLevelGate", 0.25f);
        close();
    }//end function
}
