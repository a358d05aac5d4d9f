/*
 * Ranks the player among four named drivers once a second, using per-driver counters in
 * GlobalData, and shows the player's place. SortingCar copies the counters into Employee objects
 * and BubbleSorter orders them ascending through Employee.RhsIsGreater. The player's final index
 * then becomes a place from 5 down to 1.
 */
using UnityEngine;
using System.Collections;

class MainEntryPoint : MonoBehaviour
{
    public string stringToEdit = "Player";
    public UnityEngine.UI.Text txtPos;

    void OnGUI ()
    {
    }
    /// <summary>
    /// The counters are zeroed before the first sort, so every driver starts tied. With all values
    /// tied no swap happens, and the player, who is first in the array, shows 5.
    /// </summary>
    void Start()
    {
        GlobalData.iLewisHamiltonNo = 0;
        GlobalData.iAyrtonSennaNo = 0;
        GlobalData.iMarioAndrettiNo = 0;
        GlobalData.iAJFoytNo = 0;
        GlobalData.iMarkDonohueNo = 0;
        GlobalData.isFinish = false;

        StartCoroutine(SortingCar());
    }

    /// <summary>
    /// Each run starts the next run after its one-second wait and then ends, so only one chain of
    /// this coroutine is alive at a time.
    /// </summary>
    private IEnumerator SortingCar()
    {
        Employee[] employees = new Employee[]
            {
            new Employee( stringToEdit, GlobalData.iLewisHamiltonNo),
            new Employee( "Ayrton Senna", GlobalData.iAyrtonSennaNo ),
            new Employee( "Mario Andretti", GlobalData.iMarioAndrettiNo ),
            new Employee( "A J Foyt", GlobalData.iAJFoytNo ),
            new Employee( "Mark Donohue", GlobalData.iMarkDonohueNo ),
            };

        CompareOp employeeCompareOp = Employee.RhsIsGreater;
        BubbleSorter.Sort(employees, employeeCompareOp);

        // The player's entry is matched by stringToEdit, the name it was created with.
        for (int i = 0; i < employees.Length; i++)
        {
            // Index 0 is the lowest counter, fifth place.
            if (i == 0 && employees[i].ToString() == stringToEdit)
            {
                txtPos.text = "5";
            }
            if (i == 1 && employees[i].ToString() == stringToEdit)
            {
                txtPos.text = "4";

            }
            if (i == 2 && employees[i].ToString() == stringToEdit)
            {
                txtPos.text = "3";
            }
            if (i == 3 && employees[i].ToString() == stringToEdit)
            {
                txtPos.text = "2";

            }
            if (i == 4 && employees[i].ToString() == stringToEdit)
            {
                txtPos.text = "1";
            }
        }

        yield return new WaitForSeconds(1f);

        StartCoroutine(SortingCar());
    }
}

class Employee
{
    string name;
    decimal salary;

    public Employee(string name, decimal salary)
    {
        this.name = name;
        this.salary = salary;
    }

    public override string ToString()
    {
        return string.Format(name);
    }

    public static bool RhsIsGreater(object lhs, object rhs)
    {
        Employee lhsEmp = (Employee)lhs;
        Employee rhsEmp = (Employee)rhs;
        return rhsEmp.salary > lhsEmp.salary ? true : false;
    }
}

delegate bool CompareOp(object lhs, object rhs);

class BubbleSorter
{
    /// <summary>
    /// For each slot i, any later element for which gtMethod(later, current) is true swaps into
    /// that slot. With RhsIsGreater a smaller counter moves forward, which gives ascending order,
    /// and equal counters never swap. Example: counters 3,1,0,0,0 with the player first end as
    /// 0,0,0,1,3, which puts the player at index 4, place 1.
    /// </summary>
    public static void Sort(object[] sortArray, CompareOp gtMethod)
    {
        for (int i = 0; i < sortArray.Length; i++)
        {
            for (int j = i + 1; j < sortArray.Length; j++)
            {
                if (gtMethod(sortArray[j], sortArray[i]))
                {
                    object temp = sortArray[i];
                    sortArray[i] = sortArray[j];
                    sortArray[j] = temp;
                }
            }
        }
    }
}
