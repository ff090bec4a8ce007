using UnityEngine;

public class InAppAppleManager
{
	/// <summary>
	/// Static, so every instance shares one flag; it starts false.
	/// </summary>
	public static bool restoreCompletedTransactionsInProgress = false;

	public InAppAppleManager() {
        // Each new instance runs AddEventHandlers from its constructor.
        AddEventHandlers();
    }
    
    void restoreTransactionsFailed( string error )
    { 
    }

    void restoreTransactionsFinished()
    {
    }

    public void AddEventHandlers()	{
    }  

    public void RemoveEventHandlers()	{
	}

    public void RestoreCompletedTransactions()	{
   
	}

    public void PurchaseProduct(string productId)	{ 	
    }

	public static bool checkIfIsFullVersionFromSavedReceipts() {
        // Always reports false, whatever receipts were saved.
        return false;
	}

}
