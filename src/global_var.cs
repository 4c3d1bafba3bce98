/*
 * Holds the program's shared mutable state as public static fields on one class with no methods,
 * so any code in the namespace reads and writes the same values directly. Fields without
 * initializers start at their type defaults: null strings, zero counters, false flags and
 * DateTime.MinValue for srt_time, so they must be assigned before use.
 */
using System;

namespace NSF_Export
{
    /// <summary>
    /// Needs no instance, since every member is static; one copy of each field exists per
    /// application domain.
    /// </summary>
    class global_var
    {
     
       
             
        public static string convert_format;
        public static string convert_format2;
        public static string nsf_path;
        public static int html_count;
        public static bool wait;
        public static string mail_folder;
        public static string msg_eml_path;
        public static string output_name;
        public static string output;
        public static string emails_format;
        public static string email_optn;
        public static string email_att;
        public static string nsf_name;
        public static bool backwrk;
        public static string split_size;
        public static string pst_path;
        public static string nsf_file_path;
        public static string nsf_mail_search;
        public static string vcard_option;
        public static int total_count;
        public static int mail_count;
        public static string lic;
        public static string ver;
        public static int search_item;
        public static int read_count;
        public static bool stp;
        public static bool failed;
        public static bool frmclose;
        public static bool pause;
        public static DateTime srt_time;
        public static int total_left;
        public static string names_folder;
        public static int read_item;
        public static string folder_read;
        public static string NSF_PATH;
        public static string nsf_folder_name;
        public static string chk_nsf_path;
        public static int read_chk;
        public static string email_folder_split;
        public static bool todo;
        public static string pAttachment;
        public static bool attch_file;
        public static int reading_count;
        public static string contact_nsf;
        public static bool fldr_stp;
        public static string all_cnvrt;
        /// <summary>
        /// This is the only string field with a starting value; the rest stay null until assigned.
        /// </summary>
        public static string nsf_check = "Names";
        /// <summary>
        /// Allocated once, when the class is first used, as a million string references that stay
        /// null until filled.
        /// </summary>
        public static string[,] chk_folder = new string[1000, 1000];
        public static int pos = 0;
        public static int Save_Flag;
    
    }
}
