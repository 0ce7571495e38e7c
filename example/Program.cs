using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine("The console host is not written yet.");
    }
}
