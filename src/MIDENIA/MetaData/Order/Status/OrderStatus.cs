namespace MIDENIA.MetaData.Order.Status
{
    /// <summary>
    /// 订单状态（Order.StatusID）
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>等待付款</summary>
        WaitPay = 1,
        /// <summary>待发货</summary>
        WaitSend = 2,
        /// <summary>已发货</summary>
        Sent = 3,
        /// <summary>退款中</summary>
        Refunding = 4,
        /// <summary>交易成功</summary>
        Success = 5,
        /// <summary>交易关闭</summary>
        Closed = 6
    }
}
