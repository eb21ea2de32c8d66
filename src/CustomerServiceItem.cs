/*
 * Grid row for one customer-service exchange, shown either as a question with its sent text or as
 * an answer with its received text; both show SendTime in local time.
 */
using UISystem;
using UnityEngine;

public class CustomerServiceItem : UIGridChildItem
{
    public UILabel TimeText;
    public UILabel MessageText;
    public GameObject QuestionObj;
    public GameObject AnswerObj;

    public void SetQData(BaseData.CustomerService data)
    {
        TimeText.text = DateTimeUtil.UnixTime2LocalTime(data.SendTime).ToString("MM/dd HH:mm:ss");
        MessageText.text = data.SendText;

        QuestionObj.SetActive(true);
        AnswerObj.SetActive(false);

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Answers also show SendTime.
    /// </summary>
    public void SetAData(BaseData.CustomerService data)
    {
        TimeText.text = DateTimeUtil.UnixTime2LocalTime(data.SendTime).ToString("MM/dd HH:mm:ss");
        MessageText.text = data.ReceiveText;

        AnswerObj.SetActive(true);
        QuestionObj.SetActive(false);

        this.gameObject.SetActive(true);
    }
}
