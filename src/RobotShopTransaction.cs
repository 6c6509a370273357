/*
 * Mutable record of one robot shop transaction, holding its type, owner and timestamp. The
 * constructor sets all three, each can be replaced later through its own setter, and nothing here
 * validates them.
 */
using System;
using Mothership;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class RobotShopTransaction
{
    private RobotShopTransactionType transactionType;

    private DateTime timestamp;

    private TransactionOwner owner;

    /// <summary>
    /// Parameters come in the order type, owner, timestamp, which differs from the order the fields
    /// are declared.
    /// </summary>
    public RobotShopTransaction(RobotShopTransactionType transactionType, TransactionOwner owner, DateTime timestamp)
    {
        this.transactionType = transactionType;
        this.owner = owner;
        this.timestamp = timestamp;
    }

    public RobotShopTransactionType GetTransactionType()
    {
        return transactionType;
    }

    public void SetTransactionType(RobotShopTransactionType value)
    {
        transactionType = value;
    }

    public DateTime GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(DateTime value)
    {
        timestamp = value;
    }

    public TransactionOwner GetOwner()
    {
        return owner;
    }

    public void SetOwner(TransactionOwner value)
    {
        owner = value;
    }
}
